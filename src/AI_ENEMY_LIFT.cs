/*
 * Drives an enemy that rides a lift: it rises to its waypoint, may kneel, waits, fires a set
 * number of attack rounds, then either drops to a dodge waypoint and climbs again or reloads in
 * place, repeating until its loop limit sends it down to withdraw. Each do_ method handles one
 * ai_status value per frame and sets the next status, so the order comes from these transitions.
 * GetUpMove and GetDownMove share moveCnt and savePos to blend x and z while the height changes.
 * Tuning values are read from temp_data through the ITEM_ID indices.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class AI_ENEMY_LIFT : AI_ENEMY_BASE
{
	[NonSerialized]
	public static int ITEM_ID_LIFT_SPEED = 0;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 1;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 2;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 3;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 4;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_HOSTAGE = 5;
	/// <summary>
	/// Seconds spent in the current lift move, used as the Lerp factor for x and z; Mathf.Lerp
	/// clamps it to 1, so x and z reach the target after one second. Zero means a new move begins
	/// and savePos is captured again.
	/// </summary>
	private float moveCnt = 0;
	private UnityEngine.Vector3 savePos = new UnityEngine.Vector3();

	/// <summary>
	/// Set by goNext only when the next round drops to a dodge waypoint; do_DODGE and do_RELOAD
	/// branch on it.
	/// </summary>
	private bool isDodge = false;
	/// <summary>
	/// Chosen once in do_INIT; a kneeling enemy plays the attack posture where a standing one sets
	/// its animation speed to zero.
	/// </summary>
	private bool isKneel = false;
	public override void  Start()
	{
		base.Start();
		savePos = transform.position;
		// Any CharacterController is destroyed; this enemy moves only by writing
		// transform.position.
		var controller = (UnityEngine.CharacterController)gameObject.GetComponent(typeof(UnityEngine.CharacterController));
		if(controller)
			UnityEngine.Object.Destroy(controller);
	}
	
	public override void  Update()
	{
		base.Update();
		
	}
	public override void  do_INIT()
	{
		aiAnimation.setMoveAction(AIAnimation_Enemy.ANIMATION_LIFT_MOVE);
		this.PickNextWaypoint(false);
		aiAnimation.SetSpeed(2f);
		// Random.Range(0,2) on ints yields 0 or 1, so a waypoint without NO_KNEEL gives a 50%
		// chance to kneel.
		if((curWayPoint.flags_Restrict_Action & (int)Restrict_Action.NO_KNEEL) != (int)Restrict_Action.NO_KNEEL && UnityEngine.Random.Range(0,2) == 1)
		{
			isKneel  = true;
		}
		ai_status = STATUS_FORWARD;
	}
	
	public override void  do_ENTER()
	{
	}
	
	public override void  do_FORWARD()
	{
		// GetUpMove returns true on the frame the lift reaches the waypoint height; until then the
		// state stays FORWARD.
		if(this.GetUpMove(temp_data[ITEM_ID_LIFT_SPEED]))
		{
			if(isKneel)
			{
				ai_status = STATUS_SELECT_POSTURE;
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
			}
			else
			{
				ai_status = STATUS_SELECT_TARGET;
				aiAnimation.SetSpeed(0f);
			}
			aiAnimation.fixDirection(true);
			resetActionData();
		}
		if(!isInitDirection)
		{
			isInitDirection = true;
		}
	}
	
	public override void  do_SELECT_POSTURE()
	{
		if(!aiAnimation.isPlaying())
		{
			ai_status = STATUS_SELECT_TARGET;
		}
	}
	
	public override void  do_SELECT_TARGET()
	{
		
		// The hostage roll is 0 to 99 against the temp_data value times waveAttackHostageWeight,
		// capped at 100. For example 20 × 1.5 = 30 gives a 30% chance, while 80 × 2 = 160 caps at
		// 100 and always succeeds.
		attackHostage = UnityEngine.Random.Range(0,100) < UnityEngine.Mathf.Min(100,(temp_data[ITEM_ID_ATTACK_HOSTAGE] * waveAttackHostageWeight));
		base.do_SELECT_TARGET();
	}
	
	public override void  do_WAIT_ATTACK()
	{
		checkTarget();
		RotateTowards(target.position);
		// The wait lasts ATTACK_WAIT_TIME seconds in total; meanwhile the AI_Attack_Wait_Action
		// entries play one after another.
		if(action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
		{
			
			this.resetActionData();
			ai_status = STATUS_ATTACK; //進入攻擊
		}
		else
		{
			action_time += UnityEngine.Time.deltaTime;
			action_totaltime += UnityEngine.Time.deltaTime;
			if(action_index < AI_Attack_Wait_Action.length)
			{
				switch(action_status)
				{
				case 0:
					tempArray = ((UnityScript.Lang.Array)AI_Attack_Wait_Action[action_index]);
					temp_wait_action = AI_Base.ArrayConvertToFloat(tempArray);
					// A -1 in slot 0 marks an entry with no animation, which is skipped without
					// playing anything.
					if(temp_wait_action[0] != -1)
					{						
						aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
					
						action_status++;
					}
					else
					{
						action_index++;
						action_status = 0;
						action_time = 0;
					}
					break;
				case 1:
					
					if(!aiAnimation.isPlaying())
					{
						
						action_index++;
						action_status = 0;
						action_time = 0;
					}
					
					break;
				}
			}
		}
	
	}
	
	public override void  do_ATTACK()
	{
		
		checkTarget();
		RotateTowards(target.position);
		// Each round lasts ATTACK_PERIOD seconds and ATTACK_COUNT rounds are fired; with count 3
		// and period 2, goNext runs after three two-second rounds.
		if(attackCount < temp_data[ITEM_ID_ATTACK_COUNT])
		{
			if(action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD])
			{
				
				// Clearing attackHandler lets the next round fire again.
				attackHandler = false;
				this.resetActionData();
				attackCount++;
			}
			else
			{
				action_time += UnityEngine.Time.deltaTime;
				action_totaltime += UnityEngine.Time.deltaTime;
				if(action_index < AI_Attack_Action.length)
				{
					switch(action_status)
					{
					// Slot 0 of an attack entry is the animation state; playing it also aims at
					// the current target and records last_action.
					case 0:
						tempArray = ((UnityScript.Lang.Array)AI_Attack_Action[action_index]);
						temp_attack_action = AI_Base.ArrayConvertToFloat(tempArray);
						aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
						this.checkTarget();
						aiAnimation.setTarget(target);
						aiAnimation.readyFire();
						this.last_action = (int)temp_attack_action[0];
						
						action_status++;
						break;
					case 1:
						
						// The shot fires once per entry, after the attack animation has run slot 1
						// seconds; attackHandler blocks repeats on later frames.
						if(temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1])
						{
							
							if(this.curWayPoint.destroyObject != null)
							{
								var destroyScript = (DestroyScript)curWayPoint.destroyObject.GetComponent(typeof(DestroyScript));
								destroyScript.destroy(0);
							}
							attackHandler = true;
							aiAnimation.fireLight();
							// Slot 3 is a 0 to 1 chance of dealing weapon damage; otherwise slot 2
							// goes to applyStageHitPoint. A value of 0.25 deals damage on about
							// one shot in four.
							if(temp_attack_action[3] > 0 && UnityEngine.Random.Range(0f,1f) < temp_attack_action[3])
							{
								applyDamage(hpScript.getWeaponDamage());
							}
							else
							{
								applyStageHitPoint((int)temp_attack_action[2]);
							}
							
						}
						else if(temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_LOAD && !attackHandler && action_time >= temp_attack_action[1])
						{
							// Only a load step whose slot 2 equals 5 ejects a shell; any load step is
							// handled once, so the step can end.
							attackHandler = true;
							if(temp_attack_action[2] == 5)
							{
								aiAnimation.outShell();
							}
						}
						else if((temp_attack_action[4] <= 0)?(!aiAnimation.isPlaying()):(action_time >= temp_attack_action[4]))
						{
							
							
							// Reached after slot 4 seconds, or when the animation stops if slot 4
							// is zero or less; the next frame starts the following entry.
							action_index++;
							action_status = 0;
							action_time = 0;
							attackHandler = false;
							
						}
						break;
					} 
				}
			}
		}
		else
		{
			this.goNext();
		}
	
	}
	
	public override void  do_DODGE()
	{
		if(isDodge)
		{
			// On reaching the dodge waypoint, FindNext with !isReverse picks the waypoint that the
			// later FORWARD state climbs back to.
			if(this.GetDownMove(temp_data[ITEM_ID_LIFT_SPEED]))
			{
				
				
				aiAnimation.fixDirection(false);
				curWayPoint = this.FindNext(enemyWayPointID,enemyWayPointStepID,!isReverse);
				setWaypoint(true);
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
				ai_status = STATUS_RELOAD;
				aiAnimation.addBullet();
			}
		}
		else
		{
		
			// Without a dodge waypoint the enemy reloads where it stands.
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
			ai_status = STATUS_RELOAD;
			aiAnimation.addBullet();
		}
	}
	
	public override void  do_SUPPLY()
	{
		
		
	}
	
	public override void  do_RELOAD()
	{
		// After a dodge the enemy rises again through FORWARD; otherwise it resumes targeting,
		// kneeling or with animation speed zero as in do_FORWARD.
		if(!aiAnimation.isPlaying())
		{
			if(isDodge)
			{
				aiAnimation.SetSpeed(2f);
				ai_status = STATUS_FORWARD;
			}
			else
			{
				ai_status = STATUS_SELECT_TARGET;
				if(isKneel)
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
				else
					aiAnimation.SetSpeed(0f);
			}
		}
	}
	
	public override void  do_WITHDRAW()
	{
		// Descends to the waypoint goNext set for withdrawal, then hands over to RUNAWAY.
		if(this.GetDownMove(temp_data[ITEM_ID_LIFT_SPEED]))
		{
			
			ai_status = STATUS_RUNAWAY;
		}
	}
	
	//設定撤退
	public override void  setWITHDRAW()
	{
		// Setting the count to its limit makes the increment in goNext pass it, which forces the
		// withdraw branch.
		attack_loop_count = (int)temp_data[ITEM_ID_ATTACK_LOOP_COUNT];
		goNext();
	}
	
	public override void  goNext()
	{
		// Pre-increment: starting from 0 with ATTACK_LOOP_COUNT 3, the third call (0→1→2→3)
		// withdraws.
		if(++attack_loop_count >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
		{
			ai_status = STATUS_WITHDRAW;
			aiAnimation.fixDirection(false);
			// Withdrawal targets step 0 of this enemy's waypoint path; if none is found the enemy
			// runs away at once.
			curWayPoint = this.Find(enemyWayPointID,0);
			aiAnimation.SetSpeed(2f);
			
			if(curWayPoint)
			{
				setWaypoint(false);
			}
			else
			{
				ai_status = STATUS_RUNAWAY;
			}
		}
		else
		{
			var nextWayPoint = this.FindNext(enemyWayPointID,enemyWayPointStepID);
			// It drops down only when the next waypoint is a dodge point with a non-zero ID.
			// Otherwise it reloads in place, whatever an earlier round did.
			isDodge = false;
			if(nextWayPoint.pointID != 0 && nextWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_DODGE)
			{
				curWayPoint = nextWayPoint;
				setWaypoint(false);
			
				aiAnimation.SetSpeed(2f);
				isDodge = true;
			}
			// DODGE is entered in both cases; do_DODGE reads isDodge to choose between dropping
			// and reloading in place.
			ai_status = STATUS_DODGE;
			resetALL();
		}
	}
	
	public override bool GetUpMove(float speed)
	{
		
		// Rises by speed × deltaTime per frame, clamped at the target height; at speed 2 and 0.5 s
		// frames from y 0 to 1.5, y goes to 1.0, then 2.0 clamped to 1.5.
		if(transform.position.y < target_waypointPosition.y)
		{
			var position = transform.position;
			position.y = transform.position.y + speed*UnityEngine.Time.deltaTime;
			transform.position = position;
			if(transform.position.y >= target_waypointPosition.y)
			{
				position = transform.position;
				position.y = target_waypointPosition.y;
				transform.position = position;
			}
			
		}
		// x and z are blended over one second of moveCnt regardless of vertical speed; if the
		// height is reached first, the final snap moves them straight to the target.
		if(moveCnt == 0)
		savePos = transform.position;
		
		var newPosition = transform.position;
		newPosition.x = UnityEngine.Mathf.Lerp(savePos.x,target_waypointPosition.x,moveCnt);
		transform.position = newPosition;
		
		newPosition = transform.position;
		newPosition.z = UnityEngine.Mathf.Lerp(savePos.z,target_waypointPosition.z,moveCnt);
		transform.position = newPosition;
		
		moveCnt = moveCnt + UnityEngine.Time.deltaTime;
		if(transform.position.y >= target_waypointPosition.y)
		{
			// Resetting moveCnt makes the next move capture savePos afresh.
			moveCnt = 0;
			transform.position = target_waypointPosition;
			return true;
		}
		return false;
		
	}
	public override bool GetDownMove(float speed)
	{
		
		// Mirror of GetUpMove for descending, with the same moveCnt and savePos rules.
		if(transform.position.y > target_waypointPosition.y)
		{
			var position = transform.position;
			position.y = transform.position.y -speed*UnityEngine.Time.deltaTime;
			transform.position = position;
			if(transform.position.y <= target_waypointPosition.y)
			{
				position = transform.position;
				position.y = target_waypointPosition.y;
				transform.position = position;
			}
			
		}
		
		if(moveCnt == 0)
		savePos = transform.position;
		
		var newPosition = transform.position;
		newPosition.x = UnityEngine.Mathf.Lerp(savePos.x,target_waypointPosition.x,moveCnt);
		transform.position = newPosition;
		
		newPosition = transform.position;
		newPosition.z = UnityEngine.Mathf.Lerp(savePos.z,target_waypointPosition.z,moveCnt);
		transform.position = newPosition;
	
		moveCnt = moveCnt + UnityEngine.Time.deltaTime;
		if(transform.position.y <= target_waypointPosition.y)
		{
			moveCnt = 0;
			transform.position = target_waypointPosition;
			return true;
		}
		return false;
	}
	
	public override bool Stop()
	{
		
		// Only while waiting or attacking: the enemy returns to WAIT_ATTACK with its total time
		// cleared, so the full wait runs again, and true reports the stop.
		if(ai_status == STATUS_WAIT_ATTACK || ai_status == STATUS_ATTACK)
		{
			
			ai_status = STATUS_WAIT_ATTACK;
				
			action_totaltime = 0;
					
			return true;
				
		}
		
		return false;
	}
	
	public override void  skipOneAttack()
	{
		// Filling attackCount to its limit makes the next do_ATTACK frame call goNext.
		attackCount = (int)temp_data[ITEM_ID_ATTACK_COUNT];
	}
}
