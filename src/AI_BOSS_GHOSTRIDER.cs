/*
 * Drives a three-phase boss enemy whose phases are UZI, REMINGTON_870 and RG6. It plugs hit,
 * interrupt and start callbacks into hpScript, then runs as a state machine through the do_*
 * handlers that base.Update dispatches on ai_status. In UZI the boss walks between MOVING and turn
 * waypoints and shoots. In REMINGTON_870 it rides LIFT points up and down between volleys. In RG6
 * it strafes between same-side RUNNING_ATTACK points. Each phase change calls changeAIMode to load
 * that phase's temp_data table, then resetAIMode to reposition the boss and return ai_status to
 * STATUS_INIT.
 */
using System;
using Paladin.Util;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AI_BOSS_GHOSTRIDER : AI_ENEMY_BASE
{
	/// <summary>
	/// Phase order matters: changeAIMode only ever increments currentAIMode, so the boss moves from
	/// UZI to REMINGTON_870 to RG6 and never goes back.
	/// </summary>
	[Serializable]
	public enum Boss_GhostRider_Mode
	{
		UZI,
		REMINGTON_870,
		RG6,
	}

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED;
	[NonSerialized]
	public static int ITEM_ID_WITHDRAW_SPEED=1;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME=2;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD=3;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT=4;
	[NonSerialized]
	public static int ITEM_ID_STEP_HP=5;
	[NonSerialized]
	public static int ITEM_ID_INTERRUPT_DAMAGE=6;
	[NonSerialized]
	public static int ITEM_ID_AWAKE_IDLE_TIME=7;
	/// <summary>
	/// Reads the same slot as ITEM_ID_AWAKE_IDLE_TIME; what slot 7 holds depends on which phase's
	/// table is loaded in temp_data.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT=7;
	[NonSerialized]
	public static int ITEM_ID_RELOAD_TIME=8;
	[NonSerialized]
	public static int ITEM_ID_WEAPON_DAMAGE=9;

	// REMINGTON_870:
	[NonSerialized]
	public static int ITEM_ID_GRENADE_DAMAGE_PLAYER=6;
	[NonSerialized]
	public static int ITEM_ID_GRENADE_DAMAGE_NPC=7;

	/// <summary>
	/// Holds the flag_Dodge_Setting of the last waypoint reached; goNext passes it to FindNext to
	/// filter the next pick.
	/// </summary>
	private int movingStauts;
	private int currentAIMode=(int)Boss_GhostRider_Mode.UZI;
	private int returnPoint;
	/// <summary>
	/// Seconds since a lift move began; GetUpMove and GetDownMove use it as the Lerp factor, so
	/// horizontal travel ends after one second.
	/// </summary>
	private float moveCnt;
	private Vector3 savePos;
	/// <summary>
	/// Delay in seconds after startAI before do_IDLE snaps the boss onto its waypoint.
	/// </summary>
	private float showBossTime=0.25f;
	/// <summary>
	/// Update does nothing until startAI sets this, so the boss stays parked offscreen after Start.
	/// </summary>
	private bool runAI;

	public override void Start()
	{
		base.Start();
		// Routes hpScript callbacks here; resetAIMode clears getHitEvent again once REMINGTON_870
		// begins.
		hpScript.getHitEvent=getHitEvent;
		hpScript.getInterruptEvent=getInterruptEvent;
		hpScript.startAI=startAI;

		resetAIMode();

		// The intro position is handed over before the boss is moved to x=-20, which keeps it out
		// of view until do_IDLE places it.
		aiAnimation.setBossOutShow(transform.position);
		Vector3 pos=transform.position;
		pos.x=-20;
		transform.position=pos;
		runAI=false;
	}

	/// <summary>
	/// Invoked through hpScript.startAI; it only wakes the boss, and do_IDLE handles the reveal.
	/// </summary>
	public override void startAI()
	{
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_AWAKE_IDLE));
		ai_status=STATUS_IDLE;
		runAI=true;
	}

	public override bool canChangeAIMode()
	{
		if(Debug.isDebugBuild)
			Debug.Log(name+" getHitEvent() HP%="+hpScript.getHP()*100/hpScript.getOriginalHP()+",ITEM_ID_STEP_HP%="+temp_data[ITEM_ID_STEP_HP]);
		// Compares HP as a percentage of original HP with the phase threshold; for example, 300 of
		// 1000 HP gives 30, which meets a STEP_HP of 30.
		return hpScript.getHP()*100/hpScript.getOriginalHP()<=temp_data[ITEM_ID_STEP_HP];
	}

	public override void getHitEvent()
	{
		// Hits count toward a phase change only while the boss is lining up or firing.
		if(ai_status!=STATUS_WAIT_ATTACK && ai_status!=STATUS_ATTACK) return;

		checkHP();
	}

	public override void checkHP()
	{
		if(Debug.isDebugBuild)
			Debug.Log(name+" getHitEvent() HP%="+hpScript.getHP()*100/hpScript.getOriginalHP()+",ITEM_ID_STEP_HP%="+temp_data[ITEM_ID_STEP_HP]);
		// In UZI, crossing the threshold plays the fight-off animation and leaves the switch to
		// do_FIGHTOFF; in REMINGTON_870 it advances straight to RG6; in RG6 nothing further
		// happens.
		if(hpScript.getHP()*100/hpScript.getOriginalHP()<=temp_data[ITEM_ID_STEP_HP]) {
			if(Debug.isDebugBuild)
				Debug.LogWarning(name+"getHitEvent() 模式改變:"+(currentAIMode+1));
			switch(currentAIMode) {
			case (int)Boss_GhostRider_Mode.UZI:
				aiAnimation.breakAttack();
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_FIGHTOFF));
				aiAnimation.BestPlay(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_FIGHTOFF));
				ai_status=STATUS_FIGHTOFF;
				break;

			case (int)Boss_GhostRider_Mode.REMINGTON_870:
				changeAIMode();
				break;
			}
		}
	}

	public override void getInterruptEvent()
	{
		// RG6 ignores interrupts; in the other phases only an aim or an attack can be cut short,
		// and do_INTERRUPT then resumes through goNext.
		if(currentAIMode==(int)Boss_GhostRider_Mode.UZI ||
		   currentAIMode==(int)Boss_GhostRider_Mode.REMINGTON_870) {

			if(ai_status!=STATUS_WAIT_ATTACK && ai_status!=STATUS_ATTACK)
				return;

			if(Debug.isDebugBuild)
				Debug.LogWarning(name+"->getInterruptEvent():"+currentAIMode);
			aiAnimation.breakAttack();
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_INTERRUPT));
			ai_status=STATUS_INTERRUPT;
		}
	}

	public override void resetAIMode()
	{
		if(Debug.isDebugBuild)
			Debug.Log("resetAIMode() currentAIMode = "+currentAIMode);
		// Each phase shuffles this NPC's waypoint IDs and takes the first that fits its rule,
		// giving a random spawn point; if none fits, the position stays as it was.
		Array npcArray=(Array)EnemyWayPoint.NpcIDHashtable[NpcID];
		EnemyWayPoint wayPoint=null;
		int []wayPoints=null;
		Vector3 pos;

		switch(currentAIMode) {
		case (int)Boss_GhostRider_Mode.UZI:
			wayPoints=ArrayConvertToInt(npcArray);
			wayPoints=Utility.Shuffle(wayPoints);
			if(Debug.isDebugBuild)
				Debug.Log(name+"resetAIMode() 檢查 UZI 可用出兵點");
			for(int i=0; i<wayPoints.Length; i++) {
				if(Debug.isDebugBuild)
					Debug.Log("--> "+wayPoints[i]);
				wayPoint=EnemyWayPoint.Find(wayPoints[i]);

				if((wayPoint.flags_AI_Type&EnemyWayPoint.MOVING)==EnemyWayPoint.MOVING) {
					if(Debug.isDebugBuild)
						Debug.Log(name+"resetAIMode() 這是MOVING出兵點");
					setWayPoint(wayPoints[i]);
					curWayPoint=wayPoint;
					pos=transform.position;
					pos.x=curWayPoint.transform.position.x;
					pos.z=curWayPoint.transform.position.z;
					pos.y=curWayPoint.transform.position.y;
					transform.position=pos;
					// Unless the waypoint opts out, a point below ground lifts the boss to y=1.
					if(!curWayPoint.dontCheckHeight) {
						if(transform.position.y<0) {
							pos=transform.position;
							pos.y=1;
							transform.position=pos;
						}
					}
					break;
				}
			}
			break;

		case (int)Boss_GhostRider_Mode.REMINGTON_870:
			wayPoints=ArrayConvertToInt(npcArray);
			wayPoints=Utility.Shuffle(wayPoints);
			if(Debug.isDebugBuild)
				Debug.Log(name+"resetAIMode() 檢查 REMINGTON_870 可用出兵點");
			for(int i=0; i<wayPoints.Length; i++) {
				if(Debug.isDebugBuild)
					Debug.Log("--> "+wayPoints[i]);
				wayPoint=EnemyWayPoint.Find(wayPoints[i]);

				// Needs curWayPoint already set, and skips it so that each lift ride starts from a
				// different LIFT point.
				if((wayPoint.flags_AI_Type&EnemyWayPoint.LIFT)==EnemyWayPoint.LIFT && wayPoint.pointID!=curWayPoint.pointID) {
					if(Debug.isDebugBuild)
						Debug.Log(name+"resetAIMode() 這是另外的 LIFT 出兵點");
					setWayPoint(wayPoints[i]);
					curWayPoint=wayPoint;
					pos=transform.position;
					pos.x=curWayPoint.transform.position.x;
					pos.z=curWayPoint.transform.position.z;
					pos.y=curWayPoint.transform.position.y;
					transform.position=pos;
					break;
				}
			}
			transform.LookAt(target);

			// From here on checkHP runs only at the end of a lift descent in do_WITHDRAW, not on
			// every hit.
			hpScript.getHitEvent=null;
			hpScript.setWeaponDamage(temp_data[ITEM_ID_WEAPON_DAMAGE]);
			break;

		case (int)Boss_GhostRider_Mode.RG6:
			wayPoints=ArrayConvertToInt(npcArray);
			wayPoints=Utility.Shuffle(wayPoints);
			if(Debug.isDebugBuild)
				Debug.Log(name+"resetAIMode() 檢查 RG6 可用出兵點");
			for(int i=0; i<wayPoints.Length; i++) {
				if(Debug.isDebugBuild)
					Debug.Log("--> "+wayPoints[i]);
				wayPoint=EnemyWayPoint.Find(wayPoints[i]);

				if((wayPoint.flags_AI_Type&EnemyWayPoint.RUNNING_ATTACK)==EnemyWayPoint.RUNNING_ATTACK) {
					// A positive product means the point and the boss share the sign of x; a boss
					// at exactly x=0 matches no point.
					if(wayPoint.transform.position.x*transform.position.x>0) {
						if(Debug.isDebugBuild)
							Debug.Log("--> 跟目前Boss同一側的RUNNING_ATTACK");
						setWayPoint(wayPoints[i]);
						curWayPoint=wayPoint;
						pos=transform.position;
						pos.x=curWayPoint.transform.position.x;
						pos.z=curWayPoint.transform.position.z;
						pos.y=curWayPoint.transform.position.y;
						transform.position=pos;
						if(!curWayPoint.dontCheckHeight) {
							if(transform.position.y<0) {
								pos=transform.position;
								pos.y=1;
								transform.position=pos;
							}
						}
						break;
					}
				}
			}
			aiAnimation.setMoveAction(AIAnimation_Boss_GhostRider.ANIMATION_SIDE_MOVE);

			// RG6 loads separate grenade damage for the player and for NPCs from this phase's
			// table.
			hpScript.setWeaponDamage(temp_data[ITEM_ID_GRENADE_DAMAGE_PLAYER]);
			hpScript.setEnemyDamage(temp_data[ITEM_ID_GRENADE_DAMAGE_NPC]);
			checkTarget();
			aiAnimation.SetLookAtTarget(true);
			resetAttackStatus();
			break;
		}

		// Every phase finishes by resetting the shared action counters and restarting at
		// STATUS_INIT, so do_INIT picks the next waypoint.
		resetALL();
		ai_status=STATUS_INIT;
	}

	/// <summary>
	/// Used only in RG6: once the boss is moving it switches to aiming, and before that it resets
	/// the attack state.
	/// </summary>
	public override void start_Attack()
	{
		if(currentAIMode==(int)Boss_GhostRider_Mode.RG6) {
			if(ai_status>=STATUS_FORWARD) {
				resetActionData();
				ai_status=STATUS_WAIT_ATTACK;
			}
			else
				resetAttackStatus();
		}
	}

	public override void stop_Attack()
	{
		// A stop call that arrives during INIT is ignored, so it cannot undo the reset resetAIMode
		// just made.
		if(ai_status==STATUS_INIT) return;

		if(currentAIMode==(int)Boss_GhostRider_Mode.RG6) {
			resetActionData();
			ai_status=STATUS_IDLE;
		}
	}

	public override void Update()
	{
		if(!runAI) return;

		// RG6 movement runs here rather than in do_FORWARD, which is empty for RG6; on arrival
		// resetAIMode picks the next strafe point.
		if(currentAIMode==(int)Boss_GhostRider_Mode.RG6) {
			if(ai_status>=STATUS_FORWARD) {
				if(doMove(temp_data[ITEM_ID_FORWARD_SPEED], false)) {
					resetAIMode();
				}
			}
		}

		// 決定由基底類處理所有 update
		base.Update();
	}

	public override void do_IDLE()
	{
		// RG6 never idles; it is driven by Update and the attack toggles.
		if(currentAIMode==(int)Boss_GhostRider_Mode.RG6) return;

		if(action_totaltime>=temp_data[ITEM_ID_AWAKE_IDLE_TIME]) {
			resetActionData();
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_AWAKE));
			ai_status=STATUS_AWAKE;
		}
		else {
			action_totaltime+=Time.deltaTime;
			// The boss stays hidden for the first showBossTime seconds, then is held on its
			// waypoint just above ground for the rest of the idle.
			if(action_totaltime>=showBossTime) {
				transform.position=curWayPoint.transform.position;
				Vector3 pos=transform.position;
				pos.y=0.1f;
				transform.position=pos;
			}
		}
	}

	public override void do_AWAKE()
	{
		if(action_totaltime>=temp_data[ITEM_ID_AWAKE_IDLE_TIME]) {
			resetActionData();
			// The boss can take damage only after the awake animation time has passed.
			hpScript.setHurtStatus(true);
			ai_status=STATUS_INIT;
		}
		else
			action_totaltime+=Time.deltaTime;
	}

	public override void do_INIT()
	{
		curWayPoint=FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
		// Turn points get setWaypoint(false) and record their step in returnPoint.
		setWaypoint(curWayPoint.flag_Dodge_Setting!=EnemyWayPoint.DODGE_SETTING_TURN_POINT);

		if(curWayPoint.flag_Dodge_Setting==EnemyWayPoint.DODGE_SETTING_TURN_POINT) returnPoint=enemyWayPointStepID;

		ai_status=STATUS_FORWARD;
	}

	public override void do_FORWARD()
	{
		switch(currentAIMode) {
		case (int)Boss_GhostRider_Mode.UZI:
			// In UZI, turn points chain through PickNextWaypoint until a normal point is reached,
			// where the boss locks its facing and starts aiming.
			if((curWayPoint.flag_Dodge_Setting==EnemyWayPoint.DODGE_SETTING_TURN_POINT ?
			    doTurnMove(temp_data[ITEM_ID_FORWARD_SPEED]) : doMove(temp_data[ITEM_ID_FORWARD_SPEED]))) {

				if(curWayPoint.flag_Dodge_Setting==EnemyWayPoint.DODGE_SETTING_TURN_POINT) {
					returnPoint=enemyWayPointStepID;
					PickNextWaypoint(false);
				}
				else {
					aiAnimation.fixDirection(true);

					resetActionData();
					ai_status=STATUS_WAIT_ATTACK;

					resetInterruptDamage();
				}

				movingStauts=curWayPoint.flag_Dodge_Setting;
			}
			break;

		case (int)Boss_GhostRider_Mode.REMINGTON_870:
			// REMINGTON_870 rises to its LIFT point and then plays the load animation before
			// aiming.
			if(GetUpMove(temp_data[ITEM_ID_FORWARD_SPEED])) {

				aiAnimation.fixDirection(true);
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_LOAD));
				ai_status=STATUS_LOAD;
			}
			break;

		case (int)Boss_GhostRider_Mode.RG6:
			break;
		}
	}

	public override void do_WAIT_ATTACK()
	{
		switch(currentAIMode) {
		case (int)Boss_GhostRider_Mode.UZI:
		case (int)Boss_GhostRider_Mode.REMINGTON_870:
			checkTarget();
			RotateTowards(target.position);

			// Aiming lasts ATTACK_WAIT_TIME seconds; during it the AI_Attack_Wait_Action rows play
			// in order, and a row whose first value is -1 is skipped without animating.
			if(action_totaltime>=temp_data[ITEM_ID_ATTACK_WAIT_TIME]) {
				resetActionData();
				ai_status=STATUS_ATTACK;
			}
			else {
				action_time+=Time.deltaTime;
				action_totaltime+=Time.deltaTime;

				if(action_index<AI_Attack_Wait_Action.length) {
					switch(action_status) {
					case 0:
						tempArray=(Array)AI_Attack_Wait_Action[action_index];
						temp_wait_action=ArrayConvertToFloat(tempArray);
						if(temp_wait_action[0]!=-1) {
							aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
							action_status++;
						}
						else {
							action_index++;
							action_status=0;
							action_time=0;
						}
						break;

					case 1:
						if(!aiAnimation.isPlaying()) {
							action_index++;
							action_status=0;
							action_time=0;
						}
						break;
					}
				}
			}
			break;

		case (int)Boss_GhostRider_Mode.RG6:
			if(action_totaltime>=temp_data[ITEM_ID_ATTACK_WAIT_TIME]) {
				resetActionData();
				ai_status=STATUS_ATTACK;
			}
			else
				action_totaltime+=Time.deltaTime;
			break;
		}
	}

	public override void do_ATTACK()
	{
		if(currentAIMode!=(int)Boss_GhostRider_Mode.RG6) {
			checkTarget();
			RotateTowards(target.position);
		}

		// Runs ATTACK_COUNT volleys; each volley lasts ATTACK_PERIOD seconds, and attackCount
		// rises when a period ends.
		if(attackCount<temp_data[ITEM_ID_ATTACK_COUNT]) {
			if(action_totaltime>=temp_data[ITEM_ID_ATTACK_PERIOD]) {
				attackHandler=false;
				resetActionData();
				attackCount++;
			}
			else {
				action_time+=Time.deltaTime;
				action_totaltime+=Time.deltaTime;

				if(action_index<AI_Attack_Action.length) {
					switch(action_status) {
					// Each new action row restarts its animation, re-aims at the target and loads
					// and readies a bullet.
					case 0:
						tempArray=(Array)AI_Attack_Action[action_index];
						temp_attack_action=ArrayConvertToFloat(tempArray);
						aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
						last_action=(int)temp_attack_action[0];
						action_status++;

						checkTarget();
						aiAnimation.setTarget(target);
						aiAnimation.addBullet();
						aiAnimation.readyFire();
						break;

					case 1:
						// The row is read as: [0] animation, [1] fire time, [2] break mode, [3]
						// damage flag, [4] hold time. For example, {ATTACK, 0.3, 2, 1, 0} fires at
						// 0.3s, arms the break with index 0, applies weapon damage, and then moves
						// to the next row when the animation stops.
						if(temp_attack_action[0]==AIAnimation_Boss_GhostRider.ANIMATION_ATTACK ||
						   temp_attack_action[0]==AIAnimation_Boss_GhostRider.ANIMATION_LWEAPON_ATTACK ||
						   temp_attack_action[0]==AIAnimation_Boss_GhostRider.ANIMATION_RWEAPON_ATTACK) {

							if(!attackHandler && action_time>=(temp_attack_action[1])) {

								// Firing also destroys the object linked to the current waypoint,
								// if one is set.
								if(curWayPoint.destroyObject!=null) {
									DestroyScript destroyScript=(DestroyScript)curWayPoint.destroyObject.GetComponent(typeof(DestroyScript));
									destroyScript.destroy(0);
								}


								attackHandler=true;

								// Break modes 2 and 3 map to break index 0 and 1.
								if(temp_attack_action[2]==2 || temp_attack_action[2]==3) aiAnimation.setBreakAttack((int)temp_data[ITEM_ID_INTERRUPT_DAMAGE], (int)temp_attack_action[2]-2);

								if(Debug.isDebugBuild)
									Debug.Log(name+"-> 開始攻擊 "+aiAnimation.getState((int)temp_attack_action[0]));
								float attackAction=temp_attack_action[0];
								if(attackAction==AIAnimation_Boss_GhostRider.ANIMATION_ATTACK)
									aiAnimation.fireLight();
								else if(attackAction==AIAnimation_Boss_GhostRider.ANIMATION_LWEAPON_ATTACK)
									aiAnimation.fireLightL();
								else if(attackAction==AIAnimation_Boss_GhostRider.ANIMATION_RWEAPON_ATTACK)
									aiAnimation.fireLightR();

								if(temp_attack_action[3]>0) applyDamage(hpScript.getWeaponDamage());
							}
							else if((temp_attack_action[4]>0 ? action_time>=(temp_attack_action[4]) : !aiAnimation.isPlaying())) {
								action_index++;
								action_status=0;
								action_time=0;
								attackHandler=false;
							}
						}
						else {
							if((temp_attack_action[4]>0 ? action_time>=(temp_attack_action[4]) : !aiAnimation.isPlaying())) {
								action_index++;
								action_status=0;
								action_time=0;
								attackHandler=false;
							}
						}
						break;
					}
				}
			}
		}
		else {
			// After the last volley, UZI and REMINGTON_870 either switch phase on low HP or move
			// on; RG6 waits here until start_Attack or stop_Attack changes ai_status.
			if(currentAIMode!=(int)Boss_GhostRider_Mode.RG6) {
				if(canChangeAIMode())
					do_SwitchAIMode();
				else
					goNext();
			}
		}
	}

	public override void do_SHIFT_DEFENCE()
	{
		// Once the new cover point is reached, aiming resumes with a fresh interrupt budget and a
		// bullet loaded.
		if(doMove(temp_data[ITEM_ID_FORWARD_SPEED])) {
			ai_status=STATUS_WAIT_ATTACK;

			resetInterruptDamage();
			aiAnimation.addBullet();
		}
	}

	public override void do_WITHDRAW()
	{
		switch(currentAIMode) {
		case (int)Boss_GhostRider_Mode.UZI:
			if((curWayPoint.flag_Dodge_Setting==EnemyWayPoint.DODGE_SETTING_TURN_POINT ?
			    doTurnMove(temp_data[ITEM_ID_WITHDRAW_SPEED]) : doMove(temp_data[ITEM_ID_WITHDRAW_SPEED]))) {

				// UZI retreats along turn points toward step 0 or an exit; at the end it advances
				// one phase, and if HP is already below the next threshold it advances a second
				// time, straight to RG6.
				if(curWayPoint.flag_Dodge_Setting==EnemyWayPoint.DODGE_SETTING_TURN_POINT && !curWayPoint.Exit_Point && curWayPoint.stepID!=0) {
					PickNextWaypoint(false);
				}
				else {
					changeAIMode();
					aiAnimation.setMoveAction(AIAnimation_Boss_GhostRider.ANIMATION_LIFT_MOVE);
					if(canChangeAIMode()) {

						if(Debug.isDebugBuild)
							Debug.LogWarning(name+"do_WITHDRAW() 跳階, 模式改變:"+(currentAIMode+1));
						changeAIMode();
					}

					resetAIMode();
				}
			}
			break;

		case (int)Boss_GhostRider_Mode.REMINGTON_870:
		default:
			// In lift phases, HP is checked at the bottom of the descent, so a REMINGTON_870 boss
			// that is low enough enters RG6 before resetAIMode runs.
			if(GetDownMove(temp_data[ITEM_ID_FORWARD_SPEED])) {
				checkHP();
				resetAIMode();
			}
			break;
		}
	}

	public override void changeAIMode()
	{
		// Loads the next phase's table into temp_data and its equipment; every caller must follow
		// this with resetAIMode for the new phase to place the boss.
		currentAIMode++;
		setAIData(currentAIMode);
		temp_data=ArrayConvertToFloat(AI_Data);
		aiAnimation.setBossStepEquip(currentAIMode);
		checkCharacterController();

		// The character controller is disabled in UZI and enabled in later phases.
		if(currentAIMode==(int)Boss_GhostRider_Mode.UZI) {
			savePos=transform.position;
			if(characterController)
				characterController.enabled=false;
		}
		else {
			if(characterController)
				characterController.enabled=true;
		}
	}

	public override void do_LOAD()
	{
		if(!aiAnimation.isPlaying()) {
			resetActionData();
			ai_status=STATUS_WAIT_ATTACK;

			resetInterruptDamage();
		}
	}

	public override void do_RELOAD()
	{
		// Reloading waits RELOAD_TIME seconds, then resets attack_loop_count so the next cycle
		// gets its full loop count.
		if(action_totaltime>=temp_data[ITEM_ID_RELOAD_TIME]) {
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_LOAD));
			resetALL();
			attack_loop_count=0;
			ai_status=STATUS_WAIT_ATTACK;

			resetInterruptDamage();
		}
		else
			action_totaltime+=Time.deltaTime;
	}

	/// <summary>
	/// Left empty so the base withdraw setup is not run; do_SwitchAIMode and goNext set the
	/// withdraw state themselves.
	/// </summary>
	public override void setWITHDRAW()
	{}

	public override void do_INTERRUPT()
	{
		if(!aiAnimation.isPlaying()) goNext();
	}

	public override void do_FIGHTOFF()
	{
		if(!aiAnimation.isPlaying()) do_SwitchAIMode();
	}

	public override void do_SwitchAIMode()
	{
		// UZI holsters its weapon, backs off to the nearest return point and retreats along the
		// path; lift phases go back to step 0 of their lift.
		if(currentAIMode==(int)Boss_GhostRider_Mode.UZI) {
			if(Debug.isDebugBuild)
				Debug.Log(name+"do_SwitchAIMode() outWeapon");
			aiAnimation.outWeapon();
			aiAnimation.setMoveAction(AIAnimation_Boss_GhostRider.ANIMATION_BACK_MOVE);
		}
		ai_status=STATUS_WITHDRAW;
		aiAnimation.fixDirection(false);

		if(currentAIMode==(int)Boss_GhostRider_Mode.UZI) {
			enemyWayPointStepID=FindNearestReturnPointID();
			if(Debug.isDebugBuild)
				Debug.Log(name+"do_SwitchAIMode() FindReturnPointID stepID="+enemyWayPointStepID);
			curWayPoint=Find(enemyWayPointID, enemyWayPointStepID);
		}
		else {
			curWayPoint=Find(enemyWayPointID, 0);
		}

		setWaypoint(false);
	}

	public override void goNext()
	{
		if(currentAIMode==(int)Boss_GhostRider_Mode.UZI) {
			EnemyWayPoint nextWayPoint=null;

			if(Debug.isDebugBuild)
				Debug.Log(name+"goNext() movingStauts="+movingStauts);
			// Reversal is random twice: one coin flip can change the stored direction, and a
			// second unstored flip applies only to this FindNext call.
			isReverse=UnityEngine.Random.Range(0, 2)==1? !isReverse : isReverse;
			if(Debug.isDebugBuild)
				Debug.Log(name+"goNext() current stepID="+enemyWayPointStepID+",isReverse="+isReverse);
			nextWayPoint=FindNext(enemyWayPointID, enemyWayPointStepID, UnityEngine.Random.Range(0, 2)==1? !isReverse : isReverse, true, movingStauts);
			if(Debug.isDebugBuild)
				Debug.Log(name+"goNext() wayPoint.flag_Dodge_Setting="+nextWayPoint.flag_Dodge_Setting);

			int dodgeSetting=nextWayPoint.flag_Dodge_Setting;
			// Only SHIFT_DEFENCE moves the boss; the other settings only log, which leaves
			// ai_status at ATTACK while resetALL clears attackCount.
			if(dodgeSetting==EnemyWayPoint.DODGE_SETTING_TURN_POINT) {
				if(Debug.isDebugBuild) Debug.LogError(name+"goNext() Error Status");
			}
			else if(dodgeSetting==EnemyWayPoint.DODGE_SETTING_NONE) {
				if(Debug.isDebugBuild) Debug.LogError(name+"goNext() Error Status: Boss can not set 'None' ");
			}
			else if(dodgeSetting==EnemyWayPoint.DODGE_SETTING_DODGE) {
				if(Debug.isDebugBuild) Debug.LogError(name+"goNext() Error Status: Boss can not set 'Dodge' ");
			}
			else if(dodgeSetting==EnemyWayPoint.DODGE_SETTING_SHIFT_DEFENCE) {
				ai_status=STATUS_SHIFT_DEFENCE;
				aiAnimation.fixDirection(false);
				curWayPoint=nextWayPoint;
				setWaypoint(true);
			}

			if(Debug.isDebugBuild)
				Debug.Log(name+"goNext() next StepID="+enemyWayPointStepID);
			movingStauts=nextWayPoint.flag_Dodge_Setting;
			resetALL();
		}
		else {
			// Lift phases descend after each cycle and reload once ATTACK_LOOP_COUNT cycles are
			// done; for example, a count of 3 gives two descents and then a reload on the third.
			if((++attack_loop_count)>=temp_data[ITEM_ID_ATTACK_LOOP_COUNT]) {
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Boss_GhostRider.ANIMATION_RELOAD));
				ai_status=STATUS_RELOAD;
				resetActionData();
			}
			else {
				if(Debug.isDebugBuild)
					Debug.Log(name+"goNext() attack_loop_count="+attack_loop_count);
				ai_status=STATUS_WITHDRAW;
				aiAnimation.fixDirection(false);
				curWayPoint=Find(enemyWayPointID, 0);
				setWaypoint(false);
				aiAnimation.SetSpeed(2);
			}
		}
	}

	public override void do_DEAD()
	{
		// Destroy on this component removes only the script, not the GameObject.
		Destroy(this);
	}

	public override bool GetUpMove(float speed)
	{
		Vector3 pos;
		// The height rises at speed units per second and is clamped at the target. The x and z
		// move by Lerp with moveCnt, so they arrive after one second: a 4-unit rise at speed 2
		// takes 2s, and the horizontal move is done at 1s.
		if(transform.position.y<target_waypointPosition.y) {
			pos=transform.position;
			pos.y=transform.position.y+speed*Time.deltaTime;
			if(pos.y>=target_waypointPosition.y)
				pos.y=target_waypointPosition.y;
			transform.position=pos;
		}

		// moveCnt is zero only at the start of a ride, which is when the start point is captured.
		if(moveCnt==0) savePos=transform.position;
		pos=transform.position;
		pos.x=Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
		pos.z=Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
		transform.position=pos;
		moveCnt+=Time.deltaTime;

		// Completion depends only on height; the boss is then snapped exactly onto the target and
		// moveCnt is cleared for the next ride.
		if(transform.position.y>=target_waypointPosition.y) {
			moveCnt=0;
			transform.position=target_waypointPosition;
			return true;
		}

		return false;
	}

	public override bool GetDownMove(float speed)
	{
		Vector3 pos;
		// Mirrors GetUpMove, descending; a boss already at or below the target height finishes on
		// the first call.
		if(transform.position.y>target_waypointPosition.y) {
			pos=transform.position;
			pos.y=transform.position.y-speed*Time.deltaTime;
			if(pos.y<=target_waypointPosition.y)
				pos.y=target_waypointPosition.y;
			transform.position=pos;
		}

		if(moveCnt==0) savePos=transform.position;
		pos=transform.position;
		pos.x=Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
		pos.z=Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
		transform.position=pos;
		moveCnt+=Time.deltaTime;

		if(transform.position.y<=target_waypointPosition.y) {
			moveCnt=0;
			transform.position=target_waypointPosition;
			return true;
		}

		return false;
	}

	public override void skipOneAttack()
	{
		// Setting attackCount to the maximum sends the next do_ATTACK straight into its
		// end-of-volleys branch.
		attackCount=(int)temp_data[ITEM_ID_ATTACK_COUNT];
	}

	public override void resetInterruptDamage()
	{
		// Lift and UZI phases reload the interrupt budget from the table; RG6 gets zero.
		if(currentAIMode==(int)Boss_GhostRider_Mode.UZI
		   || currentAIMode==(int)Boss_GhostRider_Mode.REMINGTON_870
		   ) {
			aiAnimation.setBreakAttack((int)temp_data[ITEM_ID_INTERRUPT_DAMAGE], 0);
			hpScript.interruptCount=(int)temp_data[ITEM_ID_INTERRUPT_DAMAGE];
			hpScript.resetInterruptCount();
		}
		else
			hpScript.interruptCount=0;
	}
}
