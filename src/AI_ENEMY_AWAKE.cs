/*
 * Drives an enemy that waits lowered out of sight until start_Attack, rises with an awake
 * animation, then runs repeated attack cycles before dropping back to idle. It fills in the
 * frame-by-frame state handlers that AI_ENEMY_BASE.Update calls by ai_status: AWAKE, then
 * SELECT_TARGET, WAIT_ATTACK, ATTACK, and then RELOAD (back to SELECT_TARGET) or IDLE. Timing,
 * counts and the hostage chance come from temp_data. The per-step animation scripts come from
 * AI_Attack_Wait_Action and AI_Attack_Action, walked through the shared action_index,
 * action_status and action_time fields.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_ENEMY_AWAKE : AI_ENEMY_BASE
{
	
	/// <summary>
	/// These ids are indexes into temp_data, the float copy of AI_Data built in
	/// AI_ENEMY_BASE.Start.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 0;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 1;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 2;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 3;
	[NonSerialized]
	public static int ITEM_ID_ATTACK_HOSTAGE = 4;
	
	
	
	public override void Start()
	{
		base.Start();
		Vector3 position = transform.position;
		// base.Start has just moved the enemy onto the waypoint, so this lowers it from there,
		// never below 0.01. For example, a waypoint height of 2 with randomRangeY 3 gives -1,
		// which is clamped to 0.01.
		position.y = Mathf.Max(0.01f, transform.position.y - curWayPoint.randomRangeY);
		transform.position = position;
		aiAnimation.setIdleAction(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE);
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void start_Attack()
	{
		base.start_Attack();
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE));
		this.isLookTarget = true;
		this.isContinuedLook = true;
		// do_AWAKE holds this state until the awake animation stops playing.
		this.ai_status = AI_ENEMY_BASE.STATUS_AWAKE;
	}

	public override void stop_Attack()
	{
		this.isLookTarget = false;
		this.isContinuedLook = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
		this.ai_status = AI_ENEMY_BASE.STATUS_IDLE;
		
		// addBullet is also called at the end of every attack loop in goNext.
		aiAnimation.addBullet();
		
	}

	public override void do_INIT()
	{
		this.isLookTarget = false;
		this.isContinuedLook = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
		this.ai_status = AI_ENEMY_BASE.STATUS_IDLE;
	}
	
	public override void do_ENTER()
	{
	}
	public override void do_IDLE()
	{
	}
	
	public override void do_AWAKE(){
		if(!aiAnimation.isPlaying()){
			this.ai_status = AI_ENEMY_BASE.STATUS_SELECT_TARGET;
		}
	}
	
	public override void do_SELECT_TARGET(){
		// Random.Range with ints returns 0 to 99, so the product acts as a percent chance. With
		// temp_data[4] = 20 and weight 1.5 the limit is 30, so rolls 0 to 29 (30%) set
		// attackHostage. Any product of 100 or more always picks the hostage if one is attackable.
		this.attackHostage = (UnityEngine.Random.Range(0, 100) < Mathf.Min(100f, this.temp_data[ITEM_ID_ATTACK_HOSTAGE] * this.waveAttackHostageWeight));
		base.do_SELECT_TARGET();
	}
	
	public override void do_WAIT_ATTACK()
	{
		this.checkTarget();
		RotateTowards(this.target.position);
		// The wait ends on total elapsed time, even if the wait animation list has not finished.
		if (this.action_totaltime >= this.temp_data[ITEM_ID_ATTACK_WAIT_TIME])
		{
			this.resetActionData();
			this.ai_status = AI_ENEMY_BASE.STATUS_ATTACK;
			return;
		}
		this.action_time += Time.deltaTime;
		this.action_totaltime += Time.deltaTime;
		if (this.action_index < this.AI_Attack_Wait_Action.length)
		{
			if (this.action_status == 0)
			{
				this.tempArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(this.AI_Attack_Wait_Action[this.action_index], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
				this.temp_wait_action = AI_Base.ArrayConvertToFloat(this.tempArray);
				// A row whose first value is -1 plays nothing and is skipped straight to the next
				// row.
				if (this.temp_wait_action[0] != -1f)
				{
					aiAnimation.Play(aiAnimation.getState((int)this.temp_wait_action[0]));
					this.action_status++;
					return;
				}
				this.action_index++;
				this.action_status = 0;
				this.action_time = 0f;
				return;
			}
			else if (this.action_status == 1)
			{
				if (!aiAnimation.isPlaying())
				{
					this.action_index++;
					this.action_status = 0;
					this.action_time = 0f;
				}
			}
		}
	}
	
	public override void do_ATTACK()
	{
		this.checkTarget();
		RotateTowards(this.target.position);
		// Each attack period increments attackCount. Once it reaches temp_data[2], or
		// skipOneAttack forces it there, the cycle ends through goNext.
		if (this.attackCount < this.temp_data[ITEM_ID_ATTACK_COUNT])
		{
			// When the period elapses, the action script restarts from row 0 for the next attack.
			if (this.action_totaltime >= this.temp_data[ITEM_ID_ATTACK_PERIOD])
			{
				this.attackHandler = false;
				this.resetActionData();
				this.attackCount++;
				return;
			}
			this.action_time += Time.deltaTime;
			this.action_totaltime += Time.deltaTime;
			if (this.action_index < this.AI_Attack_Action.length)
			{
				if (this.action_status == 0)
				{
					// Each row, read by index, is: 0 animation id, 1 time to act, 2 stage hit
					// point or load code, 3 player-hit chance, 4 row length (0 or less means wait
					// for the animation to end).
					this.tempArray = (Boo.Lang.Runtime.RuntimeServices.Coerce(this.AI_Attack_Action[this.action_index], typeof(UnityScript.Lang.Array)) as UnityScript.Lang.Array);
					this.temp_attack_action = AI_Base.ArrayConvertToFloat(this.tempArray);
					aiAnimation.Play(aiAnimation.getState((int)this.temp_attack_action[0]));
					this.last_action = (int)this.temp_attack_action[0];
					this.action_status++;
					this.checkTarget();
					aiAnimation.setTarget(this.target);
					aiAnimation.readyFire();
					return;
				}
				if (this.action_status == 1)
				{
					// attackHandler makes the shot fire at most once per row, at the first frame
					// with action_time at or past row[1].
					if (this.temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !this.attackHandler && this.action_time >= this.temp_attack_action[1])
					{
						if (curWayPoint.destroyObject != null)
						{
							DestroyScript destroyScript = (DestroyScript)curWayPoint.destroyObject.GetComponent(typeof(DestroyScript));
							destroyScript.destroy(0);
						}
						this.attackHandler = true;
						aiAnimation.fireLight();
						// Row[3] is a probability from 0 to 1. With 0.25, a quarter of shots call
						// applyDamage and the rest call applyStageHitPoint with row[2].
						if (this.temp_attack_action[3] > 0f && UnityEngine.Random.Range(0f, 1f) < this.temp_attack_action[3])
						{
							this.applyDamage(hpScript.getWeaponDamage());
						}
						else
						{
							this.applyStageHitPoint((int)this.temp_attack_action[2]);
						}
					}
					else if (this.temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_LOAD && !this.attackHandler && this.action_time >= this.temp_attack_action[1])
					{
						// Only load code 5 ejects a shell; any load action is handled once, so it
						// can end.
						this.attackHandler = true;
						if (this.temp_attack_action[2] == 5f)
						{
							aiAnimation.outShell();
						}
					}
					else if ((this.temp_attack_action[4] <= 0f) ? (!aiAnimation.isPlaying()) : (this.action_time >= this.temp_attack_action[4]))
					{
						this.action_index++;
						this.action_status = 0;
						this.action_time = 0f;
						this.attackHandler = false;
					}
				}
			}
		}
		else
		{
			this.goNext();
		}
	}
	
	public override void do_RELOAD()
	{
		if (!aiAnimation.isPlaying())
		{
			this.ai_status = AI_ENEMY_BASE.STATUS_SELECT_TARGET;
		}
	}

	public override void setWITHDRAW()
	{
		// Setting the counter to its limit makes goNext's increment pass it, so the enemy goes
		// straight to idle.
		this.attack_loop_count = (int)this.temp_data[ITEM_ID_ATTACK_LOOP_COUNT];
		this.goNext();
	}

	public override void goNext()
	{
		// The counter is incremented before the compare. With a loop count of 3, loops 1 and 2
		// reload and the third returns to idle.
		if (++this.attack_loop_count >= this.temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
		{
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
			this.ai_status = AI_ENEMY_BASE.STATUS_IDLE;
			
			aiAnimation.addBullet();
			
			return;
		}
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
		this.ai_status = AI_ENEMY_BASE.STATUS_RELOAD;
		// resetALL sets attackCount back to 0, so the next ATTACK state runs a full set again.
		this.resetALL();
		
		aiAnimation.addBullet();
		
	}

	
	public override void skipOneAttack()
	{
		// The next do_ATTACK sees the count reached and calls goNext, ending the current cycle
		// early.
		this.attackCount = (int)this.temp_data[ITEM_ID_ATTACK_COUNT];
	}
	
}
