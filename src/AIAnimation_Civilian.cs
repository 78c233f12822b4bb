/*
 * Numbers a civilian's eight actions and maps each one to the animator state it plays. Start then
 * registers the table and the move, idle, dead and flashed actions with the base class.
 */
using System;

/// <summary>
/// Civilian actions in left/right pairs: walking in, the action at its spot (taking pictures,
/// looking around), a flash and death.
/// </summary>
[Serializable]
public class AIAnimation_Civilian : AIAnimation_Base
{
	/// <summary>
	/// With no initializer this is 0, and every id after it is the previous one plus one: MOVE 0,
	/// ACTION 2, FLASHED 4, DEAD_1 6, DEAD_2 7, matching the table's positions. Reordering the
	/// declarations renumbers them.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_MOVE_RIGHT = ANIMATION_MOVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_ACTION_LEFT = ANIMATION_MOVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_ACTION_RIGHT = ANIMATION_ACTION_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_LEFT = ANIMATION_ACTION_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_RIGHT = ANIMATION_FLASHED_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_1 = ANIMATION_FLASHED_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_2 = ANIMATION_DEAD_1 + 1;

	[NonSerialized]
	public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_ACTION = ANIMATION_ACTION_LEFT;
	[NonSerialized]
	public static int ANIMATION_FLASHED = ANIMATION_FLASHED_LEFT;
	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_1;

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Walk", "Walk",
		"Action", "Action",
		"Scare", "Scare",
		"Die1", "Die2",
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);
		this.setMoveAction(ANIMATION_MOVE);
		// The table has no idle state, so idle reuses the walk action. Hurt gets -1, and no
		// flash-resume action is set.
		this.setIdleAction(ANIMATION_MOVE);
		this.setDeadAction(ANIMATION_DEAD);
		this.setFlashedAction(ANIMATION_FLASHED);
		this.setHurtAction(-1);
	}
	//----------------Init---------------//
}
