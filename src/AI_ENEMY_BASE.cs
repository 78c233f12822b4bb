/*
 * Acts as a per-frame state machine for enemies: Update dispatches on ai_status to one overridable
 * do_ handler per status, and most of the handlers here are empty hooks for subclasses. Shared
 * counters track progress through scripted action rows and attack loops. Update also applies two
 * rules that hold across subclasses. One is flash handling, which can interrupt an attack and
 * later restore it. The other is a timeout that removes an enemy after it has spent too long in
 * ATTACK without being able to attack. do_SELECT_TARGET chooses between a hostage and the player
 * before each wait-and-attack round.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_ENEMY_BASE : AI_Base
{

	/// <summary>
	/// action_index is the current row in an action script, and action_status is the step inside
	/// that row. action_time is the time spent on that row, and action_totaltime is the time since
	/// the last resetActionData.
	/// </summary>
	protected int action_index;

	protected int action_status;

	protected float action_time;

	protected float action_totaltime;

	/// <summary>
	/// This counter is cleared by neither resetActionData nor resetALL.
	/// </summary>
	protected int attack_loop_count;

	protected int exit_id;

	/// <summary>
	/// STATUS_INIT has no initializer, so it is 0, the status the constructor starts in.
	/// </summary>
	[NonSerialized]
	protected static int STATUS_INIT;

	[NonSerialized]
	protected static int STATUS_ENTER = 1;

	[NonSerialized]
	protected static int STATUS_FORWARD = 2;
	[NonSerialized]
	protected static int STATUS_IDLE = 3;
	[NonSerialized]
	protected static int STATUS_AWAKE = 4;
	[NonSerialized]
	protected static int STATUS_WAIT_ATTACK = 5;
	[NonSerialized]
	protected static int STATUS_SELECT_TARGET = 6;
	[NonSerialized]
	protected static int STATUS_SELECT_POSTURE = 7;
	[NonSerialized]
	protected static int STATUS_ATTACK = 8;
	[NonSerialized]
	protected static int STATUS_DODGE = 9;
	[NonSerialized]
	protected static int STATUS_SHIFT_DEFENCE = 10;
	[NonSerialized]
	protected static int STATUS_LOAD = 11;
	[NonSerialized]
	protected static int STATUS_RELOAD = 12;
	[NonSerialized]
	protected static int STATUS_WITHDRAW = 13;
	[NonSerialized]
	protected static int STATUS_RUNAWAY = 14;
	[NonSerialized]
	protected static int STATUS_FLASH = 15;
	[NonSerialized]
	protected static int STATUS_INTERRUPT = 16;
	[NonSerialized]
	protected static int STATUS_FIGHTOFF = 17;
	protected int ai_status;
	
	protected int attackCount;
	
	protected bool attackHandler;

	protected float attackTime;
	
	protected bool isInitDirection;

	protected bool isCanInterrupt;
	
	protected bool isTwoWayMode;
	
	protected bool isReversePath;
	
	protected bool canRemoved;
	
	protected bool attackHostage;
	
	protected bool isTargeting;

	/// <summary>
	/// These fields track continuous time in ATTACK while checkAttackable is false. The default
	/// limit is 10 seconds.
	/// </summary>
	private bool isAttackIdle;

	private float attackIdleTimeout;

	private float attackIdleCount;
	
	/// <summary>
	/// This is a one-shot switch: Update applies testFlashTime once and clears it.
	/// </summary>
	public bool testFlashOn;
	
	public float testFlashTime;
	
	public AI_ENEMY_BASE()
	{
		this.ai_status = AI_ENEMY_BASE.STATUS_INIT;
		this.attackTime = 0.5f;
		this.attackIdleTimeout = 10f;
		this.testFlashTime = 3f;
	}

	public override void Start()
	{
		base.Start();
		if (this.AI_Data != null)
		{
			this.temp_data = AI_Base.ArrayConvertToFloat(this.AI_Data);
		}
		// Subclass Start overrides can adjust the position after calling this, because it snaps to
		// the waypoint.
		transform.position = curWayPoint.transform.position;
	}
	
	/// <summary>
	/// This clears only the action-script progress. resetALL also clears attackCount and the
	/// per-attack flags.
	/// </summary>
	public override void resetActionData()
	{
		this.action_index = 0;
		this.action_status = 0;
		this.action_time = 0f;
		this.action_totaltime = 0f;
	}
	
	public override void resetALL()
	{
		this.resetActionData();
		this.isInitDirection = false;
		this.attackHandler = false;
		this.isCanInterrupt = false;
		this.attackCount = 0;
	}
	
	public override void start_Attack()
	{
		// do_RUNAWAY does nothing unless canRemoved is set, so an enemy can be removed only after
		// its attack has started or the idle timeout has fired.
		this.canRemoved = true;
	}

	public override void stop_Attack()
	{
	}
	
	public override void Update()
	{
		base.Update();
		// Flash handling runs before dispatch so that a status change it makes takes effect in
		// this same frame.
		if (this.isFlashed)
		{
			this.updateFlashStatus();
		}
		if (this.testFlashOn)
		{
			this.setFlashTime(this.testFlashTime);
			this.testFlashOn = false;
		}
		// Exactly one handler runs per frame, chosen by the current ai_status.
		if (this.ai_status == AI_ENEMY_BASE.STATUS_INIT)
		{
			this.do_INIT();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_ENTER)
		{
			this.do_ENTER();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_FORWARD)
		{
			this.do_FORWARD();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_IDLE)
		{
			this.do_IDLE();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_AWAKE)
		{
			this.do_AWAKE();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_WAIT_ATTACK)
		{
			this.do_WAIT_ATTACK();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_SELECT_TARGET)
		{
			this.do_SELECT_TARGET();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_SELECT_POSTURE)
		{
			this.do_SELECT_POSTURE();
			return;
		}
		if (this.ai_status == AI_ENEMY_BASE.STATUS_ATTACK)
		{
			// The idle count resets whenever attacking is possible, so only an unbroken stretch
			// counts. With the 10 second default and 60 frames per second, about 600 blocked
			// frames in a row remove the enemy.
			if (this.checkAttackable())
			{
				this.attackIdleCount = 0f;
				this.do_ATTACK();
				return;
			}
			this.attackIdleCount += Time.deltaTime;
			if (this.attackIdleCount >= this.attackIdleTimeout)
			{
				this.canRemoved = true;
				this.do_RUNAWAY();
				return;
			}
			this.do_IDLE();
			return;
		}
		else
		{
			if (this.ai_status == AI_ENEMY_BASE.STATUS_DODGE)
			{
				this.do_DODGE();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_SHIFT_DEFENCE)
			{
				this.do_SHIFT_DEFENCE();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_LOAD)
			{
				this.do_LOAD();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_RELOAD)
			{
				this.do_RELOAD();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_WITHDRAW)
			{
				this.do_WITHDRAW();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_RUNAWAY)
			{
				this.do_RUNAWAY();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_FLASH)
			{
				this.do_FLASH();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_INTERRUPT)
			{
				this.do_INTERRUPT();
				return;
			}
			if (this.ai_status == AI_ENEMY_BASE.STATUS_FIGHTOFF)
			{
				this.do_FIGHTOFF();
			}
			return;
		}
	}
	
	public override void do_INIT()
	{
	}
	public override void do_ENTER()
	{
	}
	
	public override void do_FORWARD()
	{
	}
	
	public override void do_IDLE()
	{
	}
	
	public override void do_AWAKE()
	{
	}
	
	public override void do_SELECT_POSTURE()
	{
	}
	
	public override void do_SELECT_TARGET()
	{
		// The current hostage target is kept while it remains attackable. Otherwise a new hostage
		// is picked only if one is available and attackHostage is set, with the player as the
		// fallback.
		if (this.target && this.isTargeting && AI_Base.gameControl.isHostageAttackable(this.target.gameObject))
		{
		}
		else
		{
			int hostageIdx = AI_Base.gameControl.hasAttackableHostage();
			if (hostageIdx != -1 && this.attackHostage)
			{
				AI_HOSTAGE_BASE hostage = AI_Base.gameControl.getHostage(hostageIdx);
				if (hostage)
				{
					this.target = hostage.gameObject.transform;
					this.isTargeting = true;
				}
				else
				{
					this.target = AI_Base.target_Player;
					this.isTargeting = false;
				}
			}
			else
			{
				this.target = AI_Base.target_Player;
				this.isTargeting = false;
			}
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log(this.name + "-> do_SELECT_TARGET target = " + this.target);
		}
		// Every selection, whichever target it picks, leads into WAIT_ATTACK.
		this.ai_status = AI_ENEMY_BASE.STATUS_WAIT_ATTACK;
	}
	
	public override void do_WAIT_ATTACK()
	{
	}
	
	public override void do_ATTACK()
	{
	}
	
	public override void do_DODGE()
	{
	}
	
	public override void do_SHIFT_DEFENCE()
	{
	}
	
	public override void do_LOAD()
	{
	}
	
	public override void do_RELOAD()
	{
	}
	
	public override void do_WITHDRAW()
	{
	}
	
	public override void setWITHDRAW()
	{
	}
	
	public override void do_RUNAWAY()
	{
		if (!this.canRemoved) return;

		// The NPC is unregistered from gameControl before its objects are destroyed.
		AI_Base.gameControl.eraseNpc(this.gameObject);
		if (hpScript.deadObject != null) UnityEngine.Object.Destroy(hpScript.deadObject);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public override void do_FLASH()
	{
	}
	
	public override void do_INTERRUPT()
	{
	}
	
	public override void do_FIGHTOFF()
	{
	}
	
	public override void goNext()
	{
	}
	
	public override void setFlashTime(float time)
	{
		base.setFlashTime(time);
	}

	public override void updateFlashStatus()
	{
		base.updateFlashStatus();
		if (this.isFlashed)
		{
			// This saves the status and interrupts only an attack whose current animation is not
			// already the flash resume action, and only when no status has been saved yet.
			if (this.preStatus == -1 && this.ai_status == AI_ENEMY_BASE.STATUS_ATTACK && this.aiAnimation.getCurrentAction() != this.aiAnimation.getFlashResumeAction())
			{
				if (this.preStatus == -1)
				{
					this.preStatus = this.ai_status;
				}
				if (this.ai_status == AI_ENEMY_BASE.STATUS_ATTACK)
				{
					// skipOneAttack together with resetActionData means the attack does not resume
					// partway through. When ATTACK comes back, the subclass moves on to its next
					// cycle.
					this.skipOneAttack();
					this.resetActionData();
					this.aiAnimation.breakAttack();
				}
				this.ai_status = AI_ENEMY_BASE.STATUS_FLASH;
			}
			if (this.isFlashedReset)
			{
				this.isFlashedReset = false;
				// The flashed animation restarts once each time isFlashedReset is raised.
				aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashedAction()), 1f, false);
			}
			if (this.isFlashResume && aiAnimation.getCurrentAction() != aiAnimation.getFlashResumeAction())
			{
				aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashResumeAction()), 0f, false);
			}
		}
		else if (this.preStatus != -1)
		{
			this.ai_status = this.preStatus;
		}
	}

	public override void skipOneAttack()
	{
	}
	
}
