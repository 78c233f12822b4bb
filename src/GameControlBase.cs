/*
 * Base MonoBehaviour for in-level game controllers, holding shared state (pause flags, game status
 * codes, player model and script, UI handlers) and virtual hooks that are empty here. Pausing
 * works through Time.timeScale, set to 0 and later restored to currentTimeScale. isPause is a
 * separate flag that only Pause and Resume set. createPlayerModel builds the player from a
 * Resources prefab, wires its weapons into a ModelPlayer and then points the look-at dummy at it.
 * Stage-level banner objects spawn at showStageLevelDummy, at most one at a time.
 */
using UnityEngine;

[System.Serializable]
public class GameControlBase : MonoBehaviour {
    
    protected bool isPause;
    
    /// <summary>
    /// Set to 19 both here and in Awake, so it is 19 after Awake whatever value the scene stored.
    /// </summary>
    [HideInInspector]
    public int teachingStep=19;
    public UIPanel gamePanel;
    public GamePauseHandler gamePauseHandler;
    public GameResultHandler gameResultHandler;
    public MissionTipsHandler missionTipsHandler;
    public GameHelpHandler helpHandler;
    protected bool isDelayPause;
    protected bool isGameOver;
    protected GameObject playerModel;
    protected ModelPlayer playerScript;
    public LookAtControl lookAtDummyScript;
    protected InputControl inputControl;
    protected AnimatedNGUIObject animatedNGUIObject;
    protected PlayerInfo playerInfo;
    
    /// <summary>
    /// Codes held in gameStatus. getGameStatus returns the raw code, and isShowMissionTip tests for
    /// GAME_STATUS_SHOW_MISSION_TIPS.
    /// </summary>
    [System.NonSerialized]
    protected const int GAME_STATUS_LOAD=0;
    [System.NonSerialized]
    protected const int GAME_STATUS_SHOW_MISSION_TIPS=1;
    [System.NonSerialized]
    protected const int GAME_STATUS_SHOW_HELP=2;
    [System.NonSerialized]
    protected const int GAME_STATUS_INIT=3;
    [System.NonSerialized]
    protected const int GAME_STATUS_RUN=4;
    [System.NonSerialized]
    protected const int GAME_STATUS_GAMEOVER=5;
    [System.NonSerialized]
    protected const int GAME_STATUS_RESULT=6;
    [System.NonSerialized]
    protected const int GAME_STATUS_PAUSE=7;
    [System.NonSerialized]
    protected const int GAME_STATUS_LOAD_DEAD=8;
    [System.NonSerialized]
    protected const int GAME_STATUS_SLOWMOTION=9;
    protected int gameStatus=GAME_STATUS_LOAD;
    /// <summary>
    /// The speed the game runs at when not paused; setPause and reset both write it to
    /// Time.timeScale.
    /// </summary>
    protected float currentTimeScale=1;
    public TestHUD testHUDScript;
    
    public Transform showStageLevelDummy;
    
    public GameObject[] showStageLevelObject;
    protected GameObject myShowStageLevelObject;
    
    protected bool isShowStageWord;
    public virtual void Update() {}
    
    public virtual void Awake() {
        teachingStep=19;
    }
    
    /// <summary>
    /// Shows or hides the test HUD per ConstInstance.showFPS. It then builds the first enabled ad
    /// viewer, checking AdMob, Adwo and Umeng in that order, and has it destroy old ads; the viewer
    /// is not kept.
    /// </summary>
    public virtual void Start() {
        showTestHUD(ConstInstance.showFPS);
        object adView=null;
        if(ConstInstance.useAdMob) {
            adView=new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal);
            (adView as AdMobViewer).destroyOldAds();
        }
        else if(ConstInstance.useAdwo) {
            adView=new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal);
            (adView as AdwoViewer).destroyOldAds();
        }
        else if(ConstInstance.useUmeng) {
            adView=new UmengViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal);
            (adView as UmengViewer).destroyOldAds();
        }
    }
    
    public virtual void updateShot() {}
    
    public virtual void updateHit(bool isHit) {}
    
    public virtual void hitItem(DropItem _itemType,GameObject gameObject,int money,bool is_use,int _value1,int _value2) {}
    
    public virtual void hitItem(DropItem _itemType,GameObject gameObject,int money) {}
    
    public virtual bool getPowerUpMode() {
        return false;
    }
    
    public virtual float getPowerUpModeNumber() {
        return 0;
    }
    
    public virtual bool getAmmoUnlimitedMode() {
        return false;
    }
    
    public virtual void setGameOver(bool isDead) {}
    
    public virtual void setGameOver(bool isDead,bool isSlowMotion) {}
    
    /// <summary>
    /// Time scale changes only while the game is not over; once over, only the pause UI follows
    /// isShowMenu.
    /// </summary>
    public virtual void showPauseMenu(bool isShowMenu) {
        if(!isGameOver) {
            setPause(isShowMenu);
        }
        // The game UI stays visible whether the menu opens or closes here, unlike GamePauseHandler's
        // one-argument overload, which hides it with the menu.
        gamePauseHandler.showPauseMenu(isShowMenu,true);
        // When the menu closes during play, effects are reset and inputControl returns to its
        // control mode.
        if(!isShowMenu&&!isGameOver) {
            resetEffect();
            inputControl.setControlMode();
        }
    }
    
    /// <summary>
    /// Only sets the flag read by isPaused and OnApplicationPause; Time.timeScale is left alone.
    /// </summary>
    public virtual void Pause() {
        isPause=true;
    }
    
    public virtual void Resume() {
        isPause=false;
    }
    
    public virtual void reset() {
        Time.timeScale=currentTimeScale;
    }
    
    public virtual void resetEffect() {}
    
    public virtual bool isPaused() {
        return isPause;
    }
    
    /// <summary>
    /// Pausing sets Time.timeScale to 0; unpausing restores currentTimeScale, not 1.
    /// </summary>
    public virtual void setPause(bool pause) {
        Time.timeScale=pause?0:currentTimeScale;
    }
    
    public virtual void setDelayPause() {
        isDelayPause=true;
    }
    
    /// <summary>
    /// Allocates 1024 byte arrays of 1024 bytes each, about 1 MiB in all. It then drops the only
    /// reference, so the whole block becomes garbage for the collector.
    /// </summary>
    public virtual void preAllocation() {
        object[] blocks=new object[1024];
        for(int i=0;i<1024;i++) blocks[i]=new byte[1024];
        blocks=null;
    }
    
    public virtual void updateHurtNum(GameObject gameObject,int _num,Vector3 _point) {}
    
    public virtual bool getCanShowLookCamera() {
        return false;
    }
    
    public virtual void killNpc(GameObject gameObject,bool updateKill,bool isGunShot,bool isHeadShot,bool isFlashed,bool isMGL) {}
    
    public virtual void applyDamage(float damage) {}
    
    public virtual void appleObjectFail() {}
    
    public virtual void openSelectWeaponPage() {}
    
    public virtual void setSelectWeapon(bool typeChange,bool primaryChange,bool secondaryChange) {}
    
    /// <summary>
    /// Builds the player from the prefab named model_name under Resources/Prefab/npc. It configures
    /// slot 0 on the body animator, places and strips the model, attaches ModelPlayer and then sets
    /// up slots 1 and 2. equip_idx and store_item_idx need at least three entries, one per slot,
    /// and -1 in equip_idx marks slot 1 or 2 as empty. Returns false only when the prefab yields no
    /// GameObject.
    /// </summary>
    public virtual bool createPlayerModel(bool isTraining,string model_name,int model_idx,int texture_idx,int[] equip_idx,int[] store_item_idx) {
        if(Debug.isDebugBuild) Debug.Log(" createPlayerModel  model_name :"+model_name+" , model_idx : "+model_idx+" ,texture_idx: "+texture_idx+" ,equip_idx[0]: "+equip_idx[0]+" ,[1]:"+equip_idx[1]+" ,[2]:"+equip_idx[2]);
        if(Debug.isDebugBuild) Debug.Log("                    ,store_item_idx[0]: "+store_item_idx[0]+" ,[1]:"+store_item_idx[1]+" ,[2]:"+store_item_idx[2]);
        var prefab=Resources.Load("Prefab/npc/"+model_name);
        // Instantiate runs only when the load found something, and a result that is not a
        // GameObject becomes null.
        var obj=prefab?Instantiate(prefab) as GameObject:null;
        if(obj!=null) {
            obj.name=model_name;
            var mba=obj.GetComponent<ModelBodyAnimator>();
            mba.SetModelIndex(model_idx,texture_idx,LevelData.getWeaponAnimatorDataIndex(0,equip_idx[0]));
            mba.SetWeaponName("prefab/weapons/",LevelData.getItemDataPrefabName(0,equip_idx[0]));
            
            // Slot 0 module levels go to the body animator raw, in the order of the Sinper,
            // Recoil, Grenade and MagazineCount state calls.
            mba.setWeaponsDataLv(new int[]{ConstInstance.getStoreItemDataSinperState(0,store_item_idx[0]),ConstInstance.getStoreItemDataRecoilState(0,store_item_idx[0]),ConstInstance.getStoreItemDataGrenadeState(0,store_item_idx[0]),ConstInstance.getStoreItemDataMagazineCountState(0,store_item_idx[0])});
            var controller_name=LevelData.getWeaponAnimatorDataControllerName(model_name,0,equip_idx[0]);
            mba.setAnimatorController(Resources.Load(controller_name) as RuntimeAnimatorController);
            // The body's npcCollider object is destroyed and the reference cleared before the
            // model becomes the player.
            if(mba.npcCollider) {
                Destroy(mba.npcCollider.gameObject);
                mba.npcCollider=null;
            }
            
            playerModel=obj;
            // The model is parented to this controller's parent at a fixed local position and
            // rotation.
            playerModel.transform.parent=transform.parent;
            playerModel.transform.localPosition=new Vector3(-0.5f,-2.472527f,10.14334f);
            playerModel.transform.localRotation=Quaternion.Euler(351f,0.02f,-0.00114f);
            // Any CharacterController on the prefab is removed before ModelPlayer is added.
            var characterController=playerModel.GetComponent<CharacterController>();
            if(characterController) {
                Destroy(characterController);
            }
            mba.isPlayer=true;
            playerScript=playerModel.AddComponent<ModelPlayer>();
            playerScript.setWeaponMode(0);
            playerScript.setInputCtlScript(inputControl);
            playerScript.setCharacterName(model_name);
            
            int animatorDataIdx;
            // For slots 1 and 2, an equipped weapon is instantiated hidden, stored in weaponGOs
            // and given its own animator controller. The shotgun, fire-load, reload and load
            // settings and init run for both slots, equipped or not, each after setWeaponMode
            // selects that slot.
            for(var slot=1;slot<3;slot++) {
                if(equip_idx[slot]!=-1) {
                    var weaponPrefab=Resources.Load(mba.gunResPath+LevelData.getItemDataPrefabName(slot,equip_idx[slot]),typeof(GameObject)) as GameObject;
                    var weapon=Instantiate(weaponPrefab,weaponPrefab.transform.position,weaponPrefab.transform.rotation) as GameObject;
                    var weaponBase=weapon.GetComponent<ModelWeaponBase>();
                    weaponBase.setModelBodyScript(mba);
                    var modelWeapon=weapon.GetComponent<ModelWeapon>();
                    if(modelWeapon) {
                        var moduleStates=new int[]{ConstInstance.getStoreItemDataSinperState(slot,store_item_idx[slot]),ConstInstance.getStoreItemDataRecoilState(slot,store_item_idx[slot]),ConstInstance.getStoreItemDataGrenadeState(slot,store_item_idx[slot]),ConstInstance.getStoreItemDataMagazineCountState(slot,store_item_idx[slot])};
                        // ModelWeapon receives on/off module levels: state 2 maps to 1 and
                        // everything else to 0, so {2,0,1,2} becomes {1,0,0,1}.
                        for(var i=0;i<4;i++) {
                            if(moduleStates[i]==2) moduleStates[i]=1;
                            else moduleStates[i]=0;
                        }
                        modelWeapon.moduleLv=moduleStates;
                    }
                    weapon.SetActive(false);
                    playerScript.weaponGOs[slot]=weapon;
                    controller_name=LevelData.getWeaponAnimatorDataControllerName(model_name,slot,equip_idx[slot]);
                    playerScript.weaponControllers[slot]=Resources.Load(controller_name)as RuntimeAnimatorController;
                    // A missing controller is only logged, and weaponControllers keeps the null.
                    if(playerScript.weaponControllers[slot]==null) if(Debug.isDebugBuild) Debug.LogError(" controller_name : "+controller_name+"  is Empty!");
                }
                playerScript.setWeaponMode(slot);
                animatorDataIdx=LevelData.getWeaponAnimatorDataIndex(slot,equip_idx[slot]);
                mba.setAnimatorDataIdx(animatorDataIdx);
                playerScript.setIsShotgun(slot,LevelData.getWeaponIsShotgun(slot,equip_idx[slot]));
                playerScript.setIsFireLoad(slot,LevelData.getWeaponIsFireLoad(slot,equip_idx[slot]));
                playerScript.setReloadTime(slot,LevelData.getWeaponReloadTime(slot,equip_idx[slot],ConstInstance.getStoreItemDataReload(slot,store_item_idx[slot])));
                playerScript.setLoadTime(slot,LevelData.getWeaponLoadTime(slot,equip_idx[slot],ConstInstance.getStoreItemDataLoad(slot,store_item_idx[slot])));
                playerScript.init(LevelData.getWeaponAnimatorDataIndex(slot,equip_idx[slot]));
            }
            
            // The loop leaves slot 2 selected with its animator data, so slot 0 is selected again
            // and its settings are applied last.
            playerScript.setWeaponMode(0);
            animatorDataIdx=LevelData.getWeaponAnimatorDataIndex(0,equip_idx[0]);
            mba.setAnimatorDataIdx(animatorDataIdx);
            playerScript.setIsShotgun(0,LevelData.getWeaponIsShotgun(0,equip_idx[0]));
            playerScript.setIsFireLoad(0,LevelData.getWeaponIsFireLoad(0,equip_idx[0]));
            playerScript.setReloadTime(0,LevelData.getWeaponReloadTime(0,equip_idx[0],ConstInstance.getStoreItemDataReload(0,store_item_idx[0])));
            playerScript.setLoadTime(0,LevelData.getWeaponLoadTime(0,equip_idx[0],ConstInstance.getStoreItemDataLoad(0,store_item_idx[0])));
            playerScript.init(LevelData.getWeaponAnimatorDataIndex(0,equip_idx[0]));
            
            // Reads playerModel, so it runs only after the model has been assigned.
            setPlayerLookAtDummy();
        }
        else {
            if(Debug.isDebugBuild) Debug.LogError(" createPlayerModel : Prefab/npc/  "+model_name+"  is Empty!");
            return false;
        }
        return true;
    }
    
    public virtual void setPlayerLookAtDummy() {
        if(lookAtDummyScript) {
            lookAtDummyScript.setPlayerTransform(playerModel.transform);
        }
    }
    
    public virtual ModelPlayer getPlayerScript() {
        return playerScript;
    }
    
    public virtual GameObject getPlayerGameObject() {
        return playerModel;
    }
    
    public virtual void showTestHUD(bool y_n) {
        if(testHUDScript)
        {
            testHUDScript.gameObject.SetActive(y_n);
        }
    }
    
    public virtual InputControl getInputControl() {
        return inputControl;
    }
    
    public virtual void testEnemyDead() {
        
    }
    
    public virtual int getGameStatus() {
        return gameStatus;
    }
    
    public virtual bool isShowMissionTip() {
        return gameStatus==GAME_STATUS_SHOW_MISSION_TIPS;
    }
    
    /// <summary>
    /// Shows the banner at index 0.
    /// </summary>
    public virtual void ShowStageLevelObject() {
        AddShowStageLevelObject(0);
    }
    
    public virtual void DestroyShowStageLevelObject() {
        if(myShowStageLevelObject!=null) {
            Destroy(myShowStageLevelObject);
        }
    }
    
    /// <summary>
    /// Spawns banner idx at showStageLevelDummy's position and rotation, destroying any earlier one
    /// first. It also pauses aiming and sets isShowStageWord. An idx at or past the array length,
    /// or a null entry, is only logged in debug builds.
    /// </summary>
    public virtual void AddShowStageLevelObject(int idx) {
        if(idx>=showStageLevelObject.Length) {
            if(Debug.isDebugBuild) Debug.LogError(" *GameControl - AddShowStageLevelObject - idx("+idx+") >= showStageLevelObject.Length("+showStageLevelObject.Length+")");
            return;
        }
        if(showStageLevelObject[idx]!=null) {
            if(myShowStageLevelObject!=null) {
                Destroy(myShowStageLevelObject);
            }
            myShowStageLevelObject=Instantiate(showStageLevelObject[idx],showStageLevelDummy.position,showStageLevelDummy.rotation) as GameObject;
            inputControl.PauseAim();
            isShowStageWord=true;
        }
        else {
            if(Debug.isDebugBuild) Debug.LogError(" *GameControl - Start - showStageLevelObject is Empty !");
        }
    }
    
    /// <summary>
    /// When the app goes to the background, opens the pause menu unless isPause is already set;
    /// returning to the foreground does nothing here.
    /// </summary>
    public virtual void OnApplicationPause(bool pause) {
        if(isPause)
            return;
        if(pause) showPauseMenu(true);
    }

    public virtual void Main() {
    }
}
