using System;

/// <summary>
/// A per-frame state machine for hostages, like AI_ENEMY_BASE for enemies: Update runs the do_
/// handler matching ai_status, and subclasses override the handlers they use. targetedStatus
/// says whether enemies may take the hostage as their target.
/// </summary>
[Serializable]
public class AI_HOSTAGE_BASE : AI_Base
{
	[NonSerialized]
	protected static int STATUS_INIT;
	[NonSerialized]
	protected static int STATUS_ENTER = 1;
	[NonSerialized]
	protected static int STATUS_HELP = 2;
	[NonSerialized]
	protected static int STATUS_FORWARD = 3;
	[NonSerialized]
	protected static int STATUS_AFRAID = 4;
	[NonSerialized]
	protected static int STATUS_THANKS = 5;
	[NonSerialized]
	protected static int STATUS_WITHDRAW = 6;
	[NonSerialized]
	protected static int STATUS_RUNAWAY = 7;

	[NonSerialized]
	public static int TARGET_NOT_AVAILABLE;
	[NonSerialized]
	public static int TARGET_AVAILABLE = 1;

	protected int ai_status;
	public int targetedStatus;

	public AI_HOSTAGE_BASE()
	{
		this.ai_status = AI_HOSTAGE_BASE.STATUS_INIT;
		this.targetedStatus = AI_HOSTAGE_BASE.TARGET_NOT_AVAILABLE;
	}

	public override void Start()
	{
		base.Start();
		if (this.AI_Data != null) this.temp_data = AI_Base.ArrayConvertToFloat(this.AI_Data);
	}

	public override void Update()
	{
		base.Update();
		if (this.ai_status == AI_HOSTAGE_BASE.STATUS_INIT) this.do_INIT();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_ENTER) this.do_ENTER();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_HELP) this.do_HELP();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_FORWARD) this.do_FORWARD();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_AFRAID) this.do_AFRAID();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_THANKS) this.do_THANKS();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_WITHDRAW) this.do_WITHDRAW();
		else if (this.ai_status == AI_HOSTAGE_BASE.STATUS_RUNAWAY) this.do_RUNAWAY();
	}

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_RUN = 1;

	/// <summary>Takes the first point of its way and starts running; enemies may aim at it now.</summary>
	public override void do_INIT()
	{
		PickNextWaypoint(false);
		targetedStatus = AI_HOSTAGE_BASE.TARGET_AVAILABLE;
		ai_status = AI_HOSTAGE_BASE.STATUS_FORWARD;
	}

	/// <summary>Runs from point to point; past the last one it is saved.</summary>
	public override void do_FORWARD()
	{
		if (!doMove(temp_data[ITEM_ID_FORWARD_SPEED_RUN])) return;
		if (isEndPoint(enemyWayPointID, enemyWayPointStepID, isReverse)) ai_status = AI_HOSTAGE_BASE.STATUS_RUNAWAY;
		else PickNextWaypoint(false);
	}

	/// <summary>
	/// A hostage of the waves leaves the level (saved); one placed in the scene (the VIP) stays for
	/// the result.
	/// </summary>
	public override void do_RUNAWAY()
	{
		targetedStatus = AI_HOSTAGE_BASE.TARGET_NOT_AVAILABLE;
		bool isWaveNpc = System.Array.IndexOf(gameControl.NpcObject, gameObject) >= 0;
		gameControl.eraseNpc(gameObject);
		if (isWaveNpc) { ConstInstance.missionEventAct[MissionData.MISSION_EVENT_SAVE_CIVILIAN]++; UnityEngine.Object.Destroy(gameObject); }
	}

	public virtual void doStart()
	{
	}

	public virtual void do_HELP()
	{
	}

	/// <summary>Called by ModelHP when the hostage is hit.</summary>
	public virtual void do_HIT()
	{
	}

	public virtual void do_AFRAID()
	{
	}

	public virtual void stopAFRAID()
	{
	}

	public virtual void do_THANKS()
	{
	}

	public virtual int getLeftDistance()
	{
		return 0;
	}

	/// <summary>A dead hostage is no longer a target.</summary>
	public override void do_DEAD()
	{
		this.targetedStatus = AI_HOSTAGE_BASE.TARGET_NOT_AVAILABLE;
		base.do_DEAD();
	}
}
