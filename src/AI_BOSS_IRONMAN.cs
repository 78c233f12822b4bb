/*
 * Runs a three-phase boss through a state machine. Each do_ method handles one ai_status value and
 * sets the next one. The phases run in a fixed order through currentAIMode. In M82A1 the boss
 * descends to a MOVING waypoint, idles, winds up, fires and then rises away. In CANNON it rises
 * from a LIFT waypoint, fires and sinks back. In Fnp90, subAI alternates between a descending
 * entry and a side run on the same side of x = 0. When HP falls to the temp_data[ITEM_ID_STEP_HP]
 * percentage, changeAIMode advances the phase and reloads temp_data. GetUpMove and GetDownMove
 * share moveCnt and savePos to carry the boss between waypoints.
 */
using UnityEngine;
using System.Collections;
using System;
using SQL = PaladinDataBaseService;
using Utility = Paladin.Util.Utility;
using Hashtable = System.Collections.Hashtable;

[Serializable]
public class AI_BOSS_IRONMAN:AI_ENEMY_BASE
{
	/// <summary>
	/// These are indexes into temp_data, which changeAIMode reloads for each phase, so one index
	/// can mean different things in different phases. Index 6 is read as interrupt damage in M82A1
	/// and Fnp90 but as player grenade damage in CANNON. Index 7 is read as the loop count in M82A1
	/// and as weapon damage in Fnp90.
	/// </summary>
	[NonSerialized]
	public static  int ITEM_ID_SPEED_1 = 0;//向下移動的速度
	[NonSerialized]
	public static  int ITEM_ID_SPEED_2 = 1;//向上移動的速度
	[NonSerialized]
	public static  int ITEM_ID_ATTACK_WAIT_TIME = 2;//攻撃前的暫停(step_1=no use,step_2∼5 前置動作)
	[NonSerialized]
	public static  int ITEM_ID_ATTACK_PERIOD = 3;//攻撃後的暫停時間(step_1+step_2+step_3)
	[NonSerialized]
	public static  int ITEM_ID_ATTACK_COUNT = 4;//連續攻擊的次數
	[NonSerialized]
	public static  int ITEM_ID_STEP_HP = 5;//HP達到此%數, 則放下武器
	[NonSerialized]
	public static  int ITEM_ID_INTERRUPT_DAMAGE = 6;//累計減低didInterruptCount值, 以便通知說不能連續TAKE_HIT
	[NonSerialized]
	public static  int ITEM_ID_ATTACK_LOOP_COUNT = 7;//連續攻擊的最大次數
	[NonSerialized]
	public static  int ITEM_ID_IDLE_WAIT_TIME = 8;//暫停鋸子攻擊
	[NonSerialized]
	public static  int ITEM_ID_GRENADE_DAMAGE_PLAYER = 6;//手榴彈傷害值(玩家)
	[NonSerialized]
	public static  int ITEM_ID_GRENADE_DAMAGE_NPC = 7;//手榴彈傷害值(NPC)
	[NonSerialized]
	public static  int ITEM_ID_WEAPON_DAMAGE = 7;//武器傷害值
	/// <summary>
	/// In M82A1, 0 makes do_IDLE wait and then attack, and 1 makes it withdraw once the back-move
	/// animation ends. In Fnp90, 1 lets Update and start_Attack treat the boss as running.
	/// </summary>
	private int movingStauts = 0;//不動=0, 移動=1
	/// <summary>
	/// Flipped on every Fnp90 resetAIMode. When 0, an AWAKE waypoint and a descending entry are
	/// chosen; when 1, a RUNNING_ATTACK waypoint and a side run are chosen.
	/// </summary>
	private int subAI = 0;//0 = 鎖頭, 1 = 追擊
	private int returnPoint = 0;//由哪一點移動回來
	
	[System.Serializable]
	public enum Boss_IronMan_Mode {
		M82A1,CANNON,Fnp90
	};
	/// <summary>
	/// Only ever increases, through changeAIMode.
	/// </summary>
	private int currentAIMode = (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1; //目前使用哪一個模式
	/// <summary>
	/// Zero means a vertical move is just starting, so GetUpMove and GetDownMove capture savePos.
	/// Both reset it to zero on arrival.
	/// </summary>
	private float moveCnt=0;//計時器以便查看時間
	private float showBossTime=0.25f;
	private bool isEntering=true;
	/// <summary>
	/// Start point of the current vertical move, used for the horizontal lerp. changeAIMode also
	/// sets it when entering CANNON.
	/// </summary>
	private Vector3 savePos;
	/// <summary>
	/// Hooks the hit callbacks before resetAIMode places the boss. The controller is left off
	/// because the phase logic moves the boss by writing transform.position.
	/// </summary>
	public override void Start ()
	{
		base.Start();
		hpScript.getHitEvent=this.getHitEvent;
		hpScript.getInterruptEvent=this.getInterruptEvent;
		resetAIMode();
		setCharacterController(false);
	}
	/// <summary>
	/// Returns true once the HP percentage is at or below the threshold. For example, HP 300 of
	/// 1000 gives 30; with a threshold of 30, 30 &gt; 30 is false, so the method returns true.
	/// </summary>
	public override bool canChangeAIMode(){
		bool isHpEnough = false;
		if(Debug.isDebugBuild)Debug.Log(name+" canChangeAIMode() HP%="+(hpScript.getHP()*100/hpScript.getOriginalHP())+",ITEM_ID_STEP_HP%="+temp_data[ITEM_ID_STEP_HP]);
		isHpEnough = hpScript.getHP()*100/hpScript.getOriginalHP() > temp_data[ITEM_ID_STEP_HP];
		return !isHpEnough;
	}
	/// <summary>
	/// Hits only matter while waiting to attack or attacking.
	/// </summary>
	public override void getHitEvent(){//當被射中後此function會被呼叫
		if(ai_status!=STATUS_WAIT_ATTACK && ai_status!= STATUS_ATTACK){
			return;
		}
		checkHP();
	}
	/// <summary>
	/// Uses the same threshold test as canChangeAIMode. In M82A1 it starts the fight-off animation,
	/// and do_FIGHTOFF then calls do_SwitchAIMode. In CANNON it advances to Fnp90 at once. In Fnp90
	/// it does nothing, since that phase has no next one.
	/// </summary>
	public override void checkHP(){
		bool isHpEnough = false;
		if(Debug.isDebugBuild)Debug.Log(name+" getHitEvent() HP%="+(hpScript.getHP()*100/hpScript.getOriginalHP())+",ITEM_ID_STEP_HP%="+temp_data[ITEM_ID_STEP_HP]);
		isHpEnough = hpScript.getHP()*100/hpScript.getOriginalHP() > temp_data[ITEM_ID_STEP_HP];
		if(!isHpEnough){//血不夠 boss會說醒話跳下來
			if(Debug.isDebugBuild)Debug.LogWarning(name+"getHitEvent() 模式改變:"+(currentAIMode+1));
			switch(currentAIMode){
				case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
					aiAnimation.breakAttack();
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_FIGHTOFF));
					aiAnimation.BestPlay(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_FIGHTOFF));
					ai_status = STATUS_FIGHTOFF;
					break;
				case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
					changeAIMode();
					break;
				case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90: //F90用的武器組
					break;
			}
		}
	}
	/// <summary>
	/// In M82A1 the interrupt animation plays, and do_INTERRUPT then calls goNext. In Fnp90 the
	/// boss drops straight to IDLE. In CANNON nothing happens, and changeAIMode also removes this
	/// hook for that phase.
	/// </summary>
	public override void getInterruptEvent(){//被貫穿的function
		if(currentAIMode==(int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1){
			if(ai_status!=STATUS_WAIT_ATTACK && ai_status!=STATUS_ATTACK)
				return;
			if(Debug.isDebugBuild)Debug.LogWarning(name+"->getInterruptEvent():"+currentAIMode);
			aiAnimation.breakAttack();
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_INTERRUPT));
			ai_status = STATUS_INTERRUPT;
		}else if(currentAIMode==(int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90){
			if(ai_status!=STATUS_WAIT_ATTACK && ai_status!=STATUS_ATTACK)
				return;
			if(Debug.isDebugBuild)Debug.LogWarning(name+"->getInterruptEvent():"+currentAIMode);
			ai_status = STATUS_IDLE;
			resetALL();
		}
	}
	/// <summary>
	/// Picks a random waypoint registered for NpcID whose flags fit the current phase, teleports
	/// the boss there and restarts the cycle at STATUS_INIT. The M82A1 and CANNON branches read
	/// curWayPoint.pointID, so curWayPoint must already be set.
	/// </summary>
	public override void resetAIMode(){//依照AI_Data的設定來初始化
		if(Debug.isDebugBuild)Debug.Log("resetAIMode() currentAIMode = "+currentAIMode);
		UnityScript.Lang.Array arrayList=(UnityScript.Lang.Array)EnemyWayPoint.NpcIDHashtable[NpcID];
		EnemyWayPoint tempWayPoint;
		int[] ids;
		
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
				ids = AI_Base.ArrayConvertToInt(arrayList);
				// Shuffling makes the first matching point in the loop a random choice among all
				// matches.
				ids=Utility.Shuffle(ids);
				if(Debug.isDebugBuild)Debug.Log(name+"resetAIMode() 檢查 M82A1 可用出兵點");
				for(int i=0;i<ids.Length;i++){
					if(Debug.isDebugBuild)Debug.Log("--> "+ids[i]);
				 	tempWayPoint=EnemyWayPoint.Find(ids[i]);
						// The masked flag bits must equal MOVING. Skipping the current point
						// forces the boss to move to a new one.
						if((tempWayPoint.flags_AI_Type & EnemyWayPoint.ParseEnumNames(EnemyWayPoint.FLAGS_FIELD_AI, "MOVING")) == EnemyWayPoint.MOVING
								&&  tempWayPoint.pointID != curWayPoint.pointID)
					{//這邊就是射擊型
						if(Debug.isDebugBuild)Debug.Log(name+"resetAIMode() 這是另外的V字升降型(MOVING)出兵點");
						setWayPoint(ids[i]);
						curWayPoint = tempWayPoint;
						// These three writes copy x, z and then y, which teleports the boss onto
						// the waypoint.
						transform.position=new Vector3(curWayPoint.transform.position.x,transform.position.y,transform.position.z);
						transform.position=new Vector3(transform.position.x,transform.position.y,curWayPoint.transform.position.z);
						transform.position=new Vector3(transform.position.x,curWayPoint.transform.position.y,transform.position.z);
						// A point below ground is lifted to y = 1 unless the waypoint sets
						// dontCheckHeight.
						if(!curWayPoint.dontCheckHeight && transform.position.y < 0){
							transform.position=new Vector3(transform.position.x,1,transform.position.z);
						}
						aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_MOVE);
						movingStauts=0;
						// The first match wins. If no point matches, the boss keeps its position,
						// but its state is still reset below.
						break;
					}
				}
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
				ids = AI_Base.ArrayConvertToInt(arrayList);
				ids=Utility.Shuffle(ids);
				if(Debug.isDebugBuild)Debug.Log(name+"resetAIMode() 檢查 CANNON 可用出兵點");
				for(int i=0;i<ids.Length;i++){
					if(Debug.isDebugBuild)Debug.Log("--> "+ids[i]);
				 	tempWayPoint=EnemyWayPoint.Find(ids[i]);
						if((tempWayPoint.flags_AI_Type & EnemyWayPoint.ParseEnumNames(EnemyWayPoint.FLAGS_FIELD_AI, "LIFT")) == EnemyWayPoint.LIFT
								&&  tempWayPoint.pointID != curWayPoint.pointID)
					{//這邊就是射擊型
						if(Debug.isDebugBuild)Debug.Log(name+"resetAIMode() 這是另外的I字升降型(LIFT)出兵點");
						setWayPoint(ids[i]);
						curWayPoint = tempWayPoint;
						transform.position=new Vector3(curWayPoint.transform.position.x,transform.position.y,transform.position.z);
						transform.position=new Vector3(transform.position.x,transform.position.y,curWayPoint.transform.position.z);
						transform.position=new Vector3(transform.position.x,curWayPoint.transform.position.y,transform.position.z);
						break;
					}
				}
				// Faces the target and applies the grenade damage values from the CANNON table.
				transform.LookAt(target);
				hpScript.setWeaponDamage(temp_data[ITEM_ID_GRENADE_DAMAGE_PLAYER]);
				hpScript.setEnemyDamage(temp_data[ITEM_ID_GRENADE_DAMAGE_NPC]);
				aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_LIFT_MOVE);
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90:
				// Toggles between 0 and 1. For example, if changeAIMode sets 1, the first Fnp90
				// placement uses 0, the next uses 1, and so on.
				subAI=(subAI + 1) %2;
				ids = AI_Base.ArrayConvertToInt(arrayList);
				ids=Utility.Shuffle(ids);
				if(Debug.isDebugBuild)Debug.Log(name+"resetAIMode() 檢查 Fnp90 可用出兵點, subAI="+subAI+(subAI!=0?"(I)":"(L)"));
				for(int i=0;i<ids.Length;i++){
					if(Debug.isDebugBuild)Debug.Log("--> "+ids[i]);
				 	tempWayPoint=EnemyWayPoint.Find(ids[i]);
				 	// Because && binds tighter than ||, the test reads as (subAI 0 and AWAKE) or
				 	// (subAI nonzero and RUNNING_ATTACK and same side). The x product is positive
				 	// only when the point and the boss lie on the same side of x = 0; 0 on either
				 	// side fails.
				 	if(subAI == 0
				 	&&(tempWayPoint.flags_AI_Type & EnemyWayPoint.ParseEnumNames(EnemyWayPoint.FLAGS_FIELD_AI, "AWAKE")) == (int)EnemyAI_Type.AWAKE
					 || (subAI != 0
					 && (tempWayPoint.flags_AI_Type & EnemyWayPoint.ParseEnumNames(EnemyWayPoint.FLAGS_FIELD_AI, "RUNNING_ATTACK")) == EnemyWayPoint.RUNNING_ATTACK
					 && tempWayPoint.transform.position.x*this.transform.position.x>0)
						){//這邊就是射擊型
						if(Debug.isDebugBuild){
							if(subAI == 0)
								Debug.Log("--> L字跑攻點");
							else 
								Debug.Log("--> 跟目前Boss同一側的一字跑攻點");
						}
						setWayPoint(ids[i]);
						curWayPoint = tempWayPoint;
						transform.position=new Vector3(curWayPoint.transform.position.x,transform.position.y,transform.position.z);
						transform.position=new Vector3(transform.position.x,transform.position.y,curWayPoint.transform.position.z);
						transform.position=new Vector3(transform.position.x,curWayPoint.transform.position.y,transform.position.z);
						if(!curWayPoint.dontCheckHeight && transform.position.y < 0){
							transform.position=new Vector3(transform.position.x,1,transform.position.z);
						}
						break;
					}
				}
				hpScript.setWeaponDamage(temp_data[ITEM_ID_WEAPON_DAMAGE]);
				checkTarget();
				// subAI 0 enters by descending with the controller off. subAI 1 side-runs with the
				// controller on and movingStauts 1, so Update drives doMove.
				if(subAI == 0){
					aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_MOVE);
					aiAnimation.SetLookAtTarget(false);
					setCharacterController(false);
					movingStauts = 0;
				}else{
					aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_SIDE_MOVE);
					aiAnimation.SetLookAtTarget(true);
					setCharacterController(true);
					movingStauts = 1;
				}
				resetAttackStatus();
				break;
	
		}
		// Clearing the timers and loop count here makes every placement start a fresh cycle,
		// beginning with do_INIT.
		resetALL();
		attack_loop_count=0;
		ai_status=STATUS_INIT;
	}
	/// <summary>
	/// Only Fnp90 reacts. A running boss at STATUS_FORWARD or beyond, by numeric order of the
	/// status values, switches to WAIT_ATTACK with a fresh interrupt budget.
	/// </summary>
	public override void start_Attack(){
		if(currentAIMode == (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90){
			if(ai_status>=STATUS_FORWARD){
				// This reads as subAI == 1 or (subAI == 0 and running).
				if(subAI == 1 || subAI == 0 && movingStauts == 1){
					resetActionData();
					ai_status=STATUS_WAIT_ATTACK;
					resetInterruptDamage();
					return;
				}
			}
			resetAttackStatus();
		}
	}
	/// <summary>
	/// Calls that arrive during INIT are ignored. Fnp90 drops back to IDLE with cleared action
	/// timers.
	/// </summary>
	public override void stop_Attack(){
		if(ai_status==STATUS_INIT)
			return;
		if(currentAIMode == (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90){
			resetActionData();
			ai_status=STATUS_IDLE;
		}
	}
	/// <summary>
	/// While Fnp90 is running, the boss moves each frame at ITEM_ID_SPEED_2 before the base update.
	/// On arrival, resetAIMode picks the next point, which flips subAI.
	/// </summary>
	public override void Update () {//這邊是處理跑到定點後的射殺
		if(currentAIMode == (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90){
			if(ai_status>=STATUS_FORWARD){
				if(subAI == 1 || subAI == 0 && movingStauts == 1){
					//移動到點
					if(this.doMove(temp_data[ITEM_ID_SPEED_2],false)){
						resetAIMode();
						resetFlashStatus();
					}

				}
			}
		}
		base.Update();
	}
	/// <summary>
	/// Targets the next waypoint. M82A1 and Fnp90 with subAI 0 descend through do_ENTER; everything
	/// else goes to FORWARD.
	/// </summary>
	public override void do_INIT () {
		curWayPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse);
		setWaypoint(false);
		if(currentAIMode==(int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1 || (currentAIMode == (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90 && subAI==0)){
			if(currentAIMode==(int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1){
				// Zeroing y keeps the turn level, without pitching toward a lower waypoint.
				Vector3 targetDir = curWayPoint.transform.position - transform.position;//目標的向量=下一個座標-目前位置
				//射手型自動轉向
				transform.LookAt(transform.position + new Vector3(targetDir.x, 0, targetDir.z));
			}
			ai_status=STATUS_ENTER;//進入前衝
			aiAnimation.SetSpeed(2f);
		}else{
			ai_status=STATUS_FORWARD;//直接進入前衝
		}
	}
	/// <summary>
	/// In M82A1 with movingStauts 0, the boss faces the target and accumulates action_totaltime
	/// until ITEM_ID_IDLE_WAIT_TIME, then waits to attack. With movingStauts 1 it withdraws once
	/// the animation ends. In the other phases an idle boss waits for the animation, then switches
	/// to a side run toward the next waypoint.
	/// </summary>
	public override void do_IDLE () {
		if(currentAIMode == (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1){
			if(movingStauts == 0){
				RotateTowards(target.position);
				if(action_totaltime >= temp_data[ITEM_ID_IDLE_WAIT_TIME]){//計算一秒
					ai_status=STATUS_WAIT_ATTACK;
					resetInterruptDamage();
					resetALL();
				}else{
					action_totaltime += Time.deltaTime;
				}
			}else{
				if(!aiAnimation.isPlaying()){
					ai_status=STATUS_WITHDRAW;
					aiAnimation.fixDirection(false);
					curWayPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse);
					setWaypoint(false);
				}
			}
		}else{
			if(movingStauts == 0){
				RotateTowards(target.position);
				if(!aiAnimation.isPlaying()){
					curWayPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse);
					setWaypoint(false);
					aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_SIDE_MOVE);
					aiAnimation.fixDirection(false);
					checkTarget();
					aiAnimation.SetLookAtTarget(true);
					setCharacterController(true);
					ai_status=STATUS_FORWARD;
					resetALL();
					movingStauts = 1;
				}
			}
		}
	}
	/// <summary>
	/// Descends at ITEM_ID_SPEED_1. On arrival it locks direction, plays the end-move animation and
	/// idles. Fnp90 also keeps turning toward the target while it descends.
	/// </summary>
	public override void do_ENTER () {
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
				if(GetDownMove(temp_data[ITEM_ID_SPEED_1])){
					aiAnimation.fixDirection(true);
					resetALL();
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_END_MOVE));
					ai_status=STATUS_IDLE;
				}
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90:
				RotateTowards(target.position);
				if(GetDownMove(temp_data[ITEM_ID_SPEED_1])){
					aiAnimation.fixDirection(true);
					resetALL();
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_END_MOVE));
					ai_status=STATUS_IDLE;
				}
				break;
		}
	}
	/// <summary>
	/// Only CANNON moves here: it rises at ITEM_ID_SPEED_1 and then waits to attack. Fnp90 forward
	/// movement runs in Update.
	/// </summary>
	public override void do_FORWARD () {
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
				if(GetUpMove(temp_data[ITEM_ID_SPEED_1])){
					aiAnimation.fixDirection(true);
					resetALL();
					ai_status=STATUS_WAIT_ATTACK;
				}
				break;
		}
	}
	/// <summary>
	/// In M82A1 and CANNON, the boss plays the AI_Attack_Wait_Action entries in order until
	/// action_totaltime reaches ITEM_ID_ATTACK_WAIT_TIME. Fnp90 only waits for that time.
	/// </summary>
	public override void do_WAIT_ATTACK () {
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
				checkTarget();
				RotateTowards(target.position);
				if(action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]){//計算一秒
					resetActionData();
					ai_status=STATUS_ATTACK;
				}else{
					action_time += Time.deltaTime;
					action_totaltime += Time.deltaTime;
					//----------------啟動速度表發動
					if(action_index<AI_Attack_Wait_Action.length){
						// action_status 0 starts an entry and 1 waits for its animation. An entry
						// whose animation is -1 is skipped.
						switch(action_status){
							case 0://啟動 起始時間 動作
								tempArray=(UnityScript.Lang.Array)AI_Attack_Wait_Action[action_index];
								temp_wait_action=AI_Base.ArrayConvertToFloat(tempArray);
								if(temp_wait_action[0]!=-1){
									aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
									action_status++;
								}else{	action_index++; action_status=0;action_time=0;}
								break;
							case 1://等動作做完
								if(!aiAnimation.isPlaying()){
									action_index++;
									action_status=0;
									action_time=0;
								}
								break;
						}
					}
				}
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90: //F90用的武器組
				if(action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]){//計算一秒
					resetActionData();
					ai_status=STATUS_ATTACK;
				}else{
					action_totaltime += Time.deltaTime;
				}
				break;
		}
	}
	/// <summary>
	/// Runs ITEM_ID_ATTACK_COUNT rounds, each lasting ITEM_ID_ATTACK_PERIOD seconds. For example, a
	/// count of 3 and a period of 2 give about 6 seconds. Within a round, AI_Attack_Action entries
	/// play in order. Element [0] is the animation, [1] the fire delay, [2] the stage flag, [3] the
	/// damage flag and [4] the duration, where 0 means until the animation ends.
	/// </summary>
	public override void do_ATTACK () {
		if(currentAIMode != (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90){
			checkTarget();
			RotateTowards(target.position);
		}
		if(attackCount<temp_data[ITEM_ID_ATTACK_COUNT]){
			// Reaching the period starts the next round by clearing the timers and index.
			if(action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD]){//計算一秒
				attackHandler = false;
				resetActionData();
				attackCount++;
			}else{
				//----------------啟動速度表發動
				action_time += Time.deltaTime;
				action_totaltime += Time.deltaTime;
				if(action_index<AI_Attack_Action.length){
					switch(action_status){
						case 0://啟動 起始時間 動作
							tempArray=(UnityScript.Lang.Array)AI_Attack_Action[action_index];
							temp_attack_action=AI_Base.ArrayConvertToFloat(tempArray);
							aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
							last_action=(int)temp_attack_action[0]; 
							action_status++;
							checkTarget();
							//下面這兩行只是裝上紅色雷射
							aiAnimation.setTarget(target);
							aiAnimation.addBullet();
							
							aiAnimation.readyFire();
							break;
						case 1://等等次數
							if(temp_attack_action[0]==AIAnimation_Boss_IronMan.ANIMATION_ATTACK || temp_attack_action[0]==AIAnimation_Boss_IronMan.ANIMATION_LWEAPON_ATTACK || temp_attack_action[0]==AIAnimation_Boss_IronMan.ANIMATION_RWEAPON_ATTACK){//敵人攻撃中...
								// attackHandler limits firing to once per entry.
								if(!attackHandler && action_time >= temp_attack_action[1]){//做一些事情
									// A destroyObject on the current waypoint is destroyed at the
									// moment of firing.
									if(curWayPoint.destroyObject!=null){//看看有沒有要炸掉的
										DestroyScript destroyScript=curWayPoint.destroyObject.GetComponent(typeof(DestroyScript)) as DestroyScript;
										destroyScript.destroy(0);
									}
									attackHandler = true;
									if(Debug.isDebugBuild)Debug.Log(name+"-> 開始攻擊 "+aiAnimation.getState((int)temp_attack_action[0]));
									//---射雷射
									if(temp_attack_action[0]==AIAnimation_Boss_IronMan.ANIMATION_ATTACK) aiAnimation.fireLight();
									else if(temp_attack_action[0]==AIAnimation_Boss_IronMan.ANIMATION_LWEAPON_ATTACK) aiAnimation.fireLightL();
									else if(temp_attack_action[0]==AIAnimation_Boss_IronMan.ANIMATION_RWEAPON_ATTACK) aiAnimation.fireLightR();
									// A positive [3] applies weapon damage. Otherwise, [2] equal
									// to 1 applies a stage hit point.
									if(temp_attack_action[3]>0){
										applyDamage(hpScript.getWeaponDamage());
									}else if(temp_attack_action[2]==1)
										applyStageHitPoint((int)temp_attack_action[2]);//看看要不要換 階段
								}
								// A positive [4] ends the entry after that many seconds. Otherwise
								// the entry ends when the animation stops.
								if(temp_attack_action[4]>0?action_time>=temp_attack_action[4]:!aiAnimation.isPlaying()){
									action_index++;
									action_status=0;
									action_time=0;
									attackHandler = false;
								}
							}
							break;
					}
				}
			}
		}else{
			// After the last round, a low-HP boss switches phase and any other boss loops through
			// goNext. In Fnp90 this method does nothing further, so that phase leaves through
			// stop_Attack or an interrupt.
			if(currentAIMode != (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90){
				if(canChangeAIMode())
					do_SwitchAIMode();
				else
					goNext();
			}
		}
	}
	/// <summary>
	/// M82A1 rises at ITEM_ID_SPEED_2 and, if HP is low, advances the phase before resetAIMode, so
	/// the placement uses the new phase. CANNON sinks back, and checkHP may move it on to Fnp90
	/// before placement.
	/// </summary>
	public override void do_WITHDRAW () {
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
				//射手型的移動
				if(GetUpMove(temp_data[ITEM_ID_SPEED_2])){
					if(canChangeAIMode()){
						//強度不夠就 跳模式
						if(Debug.isDebugBuild)Debug.LogWarning(name+"do_WITHDRAW() 跳階, 模式改變:"+(currentAIMode+1));
						changeAIMode();
					}
					resetAIMode();
				}
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
				if(GetDownMove(temp_data[ITEM_ID_SPEED_2])){
					checkHP();
					resetAIMode();
				}
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90: //F90用的武器組
				break;
		}
	}
	/// <summary>
	/// setAIData must come before temp_data is reloaded so that the ITEM_ID indexes read the new
	/// phase's table. In CANNON both hooks are cleared and HP is checked only in do_WITHDRAW. In
	/// Fnp90 the interrupt hook returns, and subAI starts at 0 or 1 at random.
	/// </summary>
	public override void changeAIMode(){//變更武器組
		currentAIMode++;
		setAIData(currentAIMode);
		temp_data = AI_Base.ArrayConvertToFloat(AI_Data);
		aiAnimation.setBossStepEquip(currentAIMode);
		if(currentAIMode==(int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON){//CANNON用的武器組
			aiAnimation.setIdleAction(AIAnimation_Boss_IronMan.ANIMATION_IDLE);
			aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_LIFT_MOVE);
			savePos=transform.position;
			hpScript.getInterruptEvent=null;
			hpScript.getHitEvent=null;
		}else{
			hpScript.getInterruptEvent=this.getInterruptEvent;
			subAI=UnityEngine.Random.Range(0,2);
		}
	}
	/// <summary>
	/// checkCharacterController runs first so the null test sees the current component.
	/// </summary>
	public override void setCharacterController(bool _enable){
		checkCharacterController();
		if(characterController)
			characterController.enabled=_enable;
	}
	public override void setWITHDRAW() {//給子類別繼承用的, 讓子類別自行定義退出時做什麼(如播放聲音)
	}
	/// <summary>
	/// Waits for the interrupt animation, then takes the normal post-attack path.
	/// </summary>
	public override void do_INTERRUPT () {
		if(!aiAnimation.isPlaying()){
			goNext();
		}
	}
	/// <summary>
	/// Waits for the fight-off animation before switching.
	/// </summary>
	public override void do_FIGHTOFF () {
		if(!aiAnimation.isPlaying()){
			do_SwitchAIMode();
		}
	}
	/// <summary>
	/// M82A1 puts its weapon away and uses BACK_MOVE2 for the jump. Then, in every phase, the boss
	/// withdraws toward the next waypoint with the animation at double speed.
	/// </summary>
	public override void do_SwitchAIMode () {
		if(currentAIMode==(int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1){//M82A1用的武器組
			if(Debug.isDebugBuild)Debug.Log(name+"do_SwitchAIMode() outWeapon");
			aiAnimation.outWeapon();
			aiAnimation.setMoveAction(AIAnimation_Boss_IronMan.ANIMATION_BACK_MOVE2);//改可以從容的跳下
		}
		ai_status=STATUS_WITHDRAW;
		aiAnimation.fixDirection(false);
		curWayPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse);
		setWaypoint(false);
		aiAnimation.SetSpeed(2f);
	}
	/// <summary>
	/// M82A1 counts loops. For example, with ITEM_ID_ATTACK_LOOP_COUNT 3, loops 1 and 2 return to
	/// shield idle; loop 3 plays the back move and sets movingStauts 1, so do_IDLE withdraws.
	/// CANNON and Fnp90 withdraw to step 0 of their waypoint path.
	/// </summary>
	public override void goNext() {
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
				attack_loop_count++;
				if(attack_loop_count<temp_data[ITEM_ID_ATTACK_LOOP_COUNT]){
					ai_status=STATUS_IDLE;
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_SHIELD_IDLE));
					resetALL();
				}else{
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_IronMan.ANIMATION_BACK_MOVE));
					movingStauts = 1;
					ai_status=STATUS_IDLE;
				}
				break;
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90: //F90用的武器組
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.CANNON: //CANNON用的武器組
				ai_status=STATUS_WITHDRAW;
				aiAnimation.fixDirection(false);
				curWayPoint=Find(enemyWayPointID,0);
				setWaypoint(false);
				aiAnimation.SetSpeed(2f);
				break;
		}
	}
	/// <summary>
	/// Raises y by speed × deltaTime, clamped to the target height. It lerps x and z by the share
	/// of the height covered. For example, if savePos.y is 0 and the target is 10, then at y 5 d is
	/// 0.5, and the boss is halfway there horizontally. It returns true, snapping to the target,
	/// once y reaches it.
	/// </summary>
	public override bool GetUpMove(float speed) {//上升
		bool getback = false;
		if(transform.position.y < target_waypointPosition.y){
			transform.position = new Vector3(transform.position.x, transform.position.y + speed*Time.deltaTime, transform.position.z);
			if( transform.position.y > target_waypointPosition.y ){
				transform.position = new Vector3(transform.position.x, target_waypointPosition.y, transform.position.z);
			}
		}
		if(moveCnt==0)savePos=transform.position;
		float d=(transform.position.y-savePos.y)/(target_waypointPosition.y-savePos.y);
		transform.position=new Vector3(Mathf.Lerp(savePos.x,target_waypointPosition.x,d),transform.position.y,transform.position.z);
		transform.position=new Vector3(transform.position.x,transform.position.y,Mathf.Lerp(savePos.z,target_waypointPosition.z,d));
		moveCnt += Time.deltaTime;
		if( transform.position.y >= target_waypointPosition.y ){
			moveCnt = 0;			
			transform.position=target_waypointPosition;
			getback = true;
		}
		return getback;
	}
	/// <summary>
	/// Mirrors GetUpMove going downward: y falls and is clamped, while x and z follow the share of
	/// the drop covered.
	/// </summary>
	public override bool GetDownMove(float speed) {//下土
		bool getback = false;
		if(transform.position.y > target_waypointPosition.y){
			transform.position = new Vector3(transform.position.x, transform.position.y - speed*Time.deltaTime, transform.position.z);
			if( transform.position.y < target_waypointPosition.y ){
				transform.position = new Vector3(transform.position.x, target_waypointPosition.y, transform.position.z);
			}					
		}
		if(moveCnt==0)savePos=transform.position;
		float d=(transform.position.y-savePos.y)/(target_waypointPosition.y-savePos.y);
		transform.position=new Vector3(Mathf.Lerp(savePos.x,target_waypointPosition.x,d),transform.position.y,transform.position.z);
		transform.position=new Vector3(transform.position.x,transform.position.y,Mathf.Lerp(savePos.z,target_waypointPosition.z,d));
		moveCnt += Time.deltaTime;
		if( transform.position.y <= target_waypointPosition.y ){
			moveCnt = 0;									
			getback = true;						
			transform.position=target_waypointPosition;
		}
		return getback;
	}
	/// <summary>
	/// Setting attackCount to the limit makes the next do_ATTACK call take its end-of-attack
	/// branch.
	/// </summary>
	public override void skipOneAttack () {
		attackCount=(int)temp_data[ITEM_ID_ATTACK_COUNT];
	}
	/// <summary>
	/// M82A1 and Fnp90 load their interrupt budget from ITEM_ID_INTERRUPT_DAMAGE into both the
	/// animation and hpScript. CANNON uses 0.
	/// </summary>
	public override void resetInterruptDamage(){
		switch(currentAIMode){
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.M82A1: //M82A1用的武器組
			case (int)AI_BOSS_IRONMAN.Boss_IronMan_Mode.Fnp90: //F90用的武器組
				aiAnimation.setBreakAttack((int)temp_data[ITEM_ID_INTERRUPT_DAMAGE],-1);
				hpScript.interruptCount=(int)temp_data[ITEM_ID_INTERRUPT_DAMAGE];
				hpScript.resetInterruptCount();
				break;
			default:
				hpScript.interruptCount=0;
				break;
		}
	}
}
