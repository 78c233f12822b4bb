/*
 * Gives the animal two actions for the base class: action 0 moves ("Run" on either side) and
 * action 2 dies, playing "Die1" facing left and "Die2" facing right.
 */
using System;

/// <summary>
/// Animal actions in left/right pairs: it runs (or flies) and dies.
/// </summary>
[Serializable]
public class AIAnimation_Animal : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_MOVE_RIGHT = ANIMATION_MOVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_1 = ANIMATION_MOVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_2 = ANIMATION_DEAD_1 + 1;

	[NonSerialized]
	public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_1;

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Run", "Run",
		"Die1", "Die2",
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);
		this.setMoveAction(ANIMATION_MOVE);
		this.setIdleAction(ANIMATION_MOVE);
		this.setDeadAction(ANIMATION_DEAD);
		// Idle reuses the move action, and -1 leaves the animal with no hurt state.
		this.setHurtAction(-1);
	}
	//----------------Init---------------//
}
