/*
 * Adds enemy helpers and the paid revive flow to the game controller. testEnemyDead damages one
 * live enemy. getRunAttackNumber and onlyRunAttackAI read running-attack settings from level AI
 * data and waypoint flags. The Revive coroutine waits on a store purchase, then either calls
 * updatePurchase or clears isRevivePause.
 */
using Paladin.Util;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public partial class GameControl : GameControlBase {

    /// <summary>
    /// Searches NpcObject first and saveUpWaveEnemyGameObject second. It hits only the first active
    /// object that has a ModelHP with hp above zero and a ModelBodyAnimator with a head object,
    /// dealing 10000 gun damage at the head position. It then returns, so each call affects at most
    /// one enemy, and no match changes nothing.
    /// </summary>
    public override void testEnemyDead() {
        int i;
        ModelBodyAnimator mba=null;
        ModelHP mhp=null;
        for(i=0;i<NpcObject.Length;i++) {
            if(NpcObject[i] && NpcObject[i].activeInHierarchy) {
                mhp=NpcObject[i].GetComponent<ModelHP>();
                mba=(NpcObject[i].GetComponent("ModelBodyAnimator") as ModelBodyAnimator);
                if(mhp && mba && mba.headObj && mhp.hp>0) {
                    mhp.applyDamage(10000,true,HurtKind.Gun,100,0.5f,mba.headObj.transform.position,true);
                    return;
                }
            }
        }
        for(i=0;i<saveUpWaveEnemyGameObject.Length;i++) {
            if(saveUpWaveEnemyGameObject[i] && saveUpWaveEnemyGameObject[i].activeInHierarchy) {
                mhp=saveUpWaveEnemyGameObject[i].GetComponent<ModelHP>();
                mba=(saveUpWaveEnemyGameObject[i].GetComponent("ModelBodyAnimator") as ModelBodyAnimator);
                if(mhp && mba && mba.headObj && mhp.hp>0) {
                    mhp.applyDamage(10000,true,HurtKind.Gun,100,0.5f,mba.headObj.transform.position,true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// NpcAIType picks the AI index and the data column: 0 for enemies, 11 for helicopters, 16 for
    /// quadcopters. Any other type leaves both at zero.
    /// </summary>
    public virtual int getRunAttackNumber(int[] Npc_Profile_Data, int NpcAIType) {
        int aiMode = 0, dataCol = 0;
        switch(NpcAIType) {
        case 0:
            aiMode=LevelData.SPECIAL_FILTER_AI_INDEX_ENEMY;
            dataCol=LevelData.SPECIAL_FILTER_AI_DATA_COL_ENEMY;
            break;
        case 11:
            aiMode=LevelData.SPECIAL_FILTER_AI_INDEX_HELICOPTER;
            dataCol=LevelData.SPECIAL_FILTER_AI_DATA_COL_HELICOPTER;
            break;
        case 16:
            aiMode=LevelData.SPECIAL_FILTER_AI_INDEX_QUADCOPTER;
            dataCol=LevelData.SPECIAL_FILTER_AI_DATA_COL_QUADCOPTER;
            // Profile entry 2 splits by 100, so 1207 gives type index 12 and entry 7. The method
            // returns 0 unless that NPC_AI_DATA row has exactly two items.
            int npc_type_idx=Npc_Profile_Data[2]/100;
            int npc_idx=Npc_Profile_Data[2]%100;
            if(LevelData.NPC_AI_DATA[npc_type_idx][npc_idx].Length!=2) return 0;
            break;
        }
        // The first AI data row is wrapped in a UnityScript Array so AI_Base.ArrayConvertToFloat
        // can turn it into floats. The chosen column is then truncated to int, so 2.9 becomes 2.
        Array aiData=new Array(new object[]{LevelData.getAIData(Npc_Profile_Data[2],aiMode)[0]});
        float[] aiValues=AI_Base.ArrayConvertToFloat(aiData);
        return (int)aiValues[dataCol];
    }

    /// <summary>
    /// Returns true only when the waypoint's AI flags filter down to exactly one type and that type
    /// is RUNNING_ATTACK. An empty list logs an error in debug builds and returns false, as does
    /// every other case.
    /// </summary>
    public virtual bool onlyRunAttackAI(int pointIdx) {
        Array filterAIType=EnemyWayPoint.filterAIType((EnemyWayPoint.Find(pointIdx) as EnemyWayPoint).flags_AI_Type);
        if (filterAIType.length!=0)
        {
            if (filterAIType.length==1)
            {
                foreach(int aiType in filterAIType)
                {
                    if (aiType==(int)EnemyAI_Type.RUNNING_ATTACK)
                    {
                        if(Debug.isDebugBuild) Debug.LogWarning("onlyRunAttackAI() 此點只有跑攻AI:"+(pointIdx/100)+"-"+(pointIdx%100));
                        return true;
                    }
                }
            }
        }
        else if(Debug.isDebugBuild) Debug.LogError("Error! 此點無法解析出可用的AI種類");
        if(Debug.isDebugBuild) Debug.LogWarning("onlyRunAttackAI() 此點可以用:"+(pointIdx/100)+"-"+(pointIdx%100));
        return false;
    }

    [System.Serializable]
    public enum GAME_RESULT {
        LEVEL_FAIL,
        LEVEL_CLEAR,
    }

    [System.Serializable]
    public enum REVIVE_STATE {
        REVIVE_READY,
        REVIVE_ASK,
        REVIVE_SUCCESSFUL,
        REVIVE_FAIL,
        REVIVE_SKIP,
    }
    
    /// <summary>
    /// Coroutine that waits for the purchase of iapIdx. On failure it clears isRevivePause and
    /// stops. On success it applies the purchase and compares the player's coins with the revive
    /// cost: too few calls updateCoin and clears the pause, enough calls updatePurchase.
    /// </summary>
    IEnumerator Revive() {
        var _purchase=StartCoroutine_Auto(IAPData.instance.doItemPurchase(iapIdx));
        yield return _purchase;
        if(Debug.isDebugBuild) Debug.Log("UpgradeInfo OnButtonRevive, isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
        if(IAPData.instance.isPurchaseSucceeded()) {
            IAPData.instance.PurchaseWork(iapIdx);
        }
        else {
            isRevivePause=false;
            yield break;
        }
        if(ConstInstance.getPlayerCoin()<gameReviveHandler.getReviveCost()) {
            gameReviveHandler.updateCoin();
            isRevivePause=false;
        }
        else {
            updatePurchase();
            yield return null;
        }
            
    }
}
