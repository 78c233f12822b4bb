/*
 * Defines the kidnapper's animation slots as LEFT/RIGHT pairs numbered 0 to 19, each one more than
 * the static declared above it, and playAni names the animator state for each index in the same
 * order. Start registers that table with the base class and assigns the move, idle, dead, hurt,
 * flashed and flash-resume pairs. No movement method is overridden here.
 */
using System;

[Serializable]
public class AIAnimation_Kidnapper : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_IDLE_RIGHT = ANIMATION_IDLE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_RELOAD_LEFT = ANIMATION_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_RELOAD_RIGHT = ANIMATION_RELOAD_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_LEFT = ANIMATION_RELOAD_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_RIGHT = ANIMATION_WAIT_ATTACK_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT = ANIMATION_WAIT_ATTACK_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_RIGHT = ANIMATION_ATTACK_LEFT + 1;
	/// <summary>
	/// Slots 8 and 9 name Hurt1 and Hurt2, so within the hurt pair the direction offset picks
	/// between two distinct states rather than one shared name. The dead pair at 10 and 11 does the
	/// same with Die1 and Die2.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_HURT_LEFT = ANIMATION_ATTACK_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_HURT_RIGHT = ANIMATION_HURT_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_1 = ANIMATION_HURT_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_2 = ANIMATION_DEAD_1 + 1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_LEFT = ANIMATION_DEAD_2 + 1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_RIGHT = ANIMATION_FLASHED_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME_LEFT = ANIMATION_FLASHED_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME_RIGHT = ANIMATION_FLASH_RESUME_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_LEFT = ANIMATION_FLASH_RESUME_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_RIGHT = ANIMATION_LIFT_MOVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_HOSTAGE_DIE_LEFT = ANIMATION_LIFT_MOVE_RIGHT+1;
	[NonSerialized]
	public static int ANIMATION_HOSTAGE_DIE_RIGHT = ANIMATION_HOSTAGE_DIE_LEFT+1;

	/// <summary>
	/// Equals 20, one past HOSTAGE_DIE_RIGHT, which matches the 20 names in playAni.
	/// </summary>
	[NonSerialized]
	private static int ANIMATION_TOTAL_COUNT = ANIMATION_HOSTAGE_DIE_RIGHT + 1;

	/// <summary>
	/// The unsuffixed aliases point at the LEFT slot of each pair, and callers add the direction to
	/// reach RIGHT.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_RELOAD = ANIMATION_RELOAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK = ANIMATION_WAIT_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_ATTACK = ANIMATION_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_HURT = ANIMATION_HURT_LEFT;
	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_1;
	[NonSerialized]
	public static int ANIMATION_FLASHED = ANIMATION_FLASHED_LEFT;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME = ANIMATION_FLASH_RESUME_LEFT;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE = ANIMATION_LIFT_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_HOSTAGE_DIE = ANIMATION_HOSTAGE_DIE_LEFT;

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Idle", "Idle",
		"Reload", "Reload",
		"Aim", "Aim",
		"Shot", "Shot",
		"Hurt1", "Hurt2",
		"Die1", "Die2",
		"Giddy", "Giddy",
		"Giddy", "Giddy",
		"Lift", "Lift",
		"Hostage Die", "Hostage Die"
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);

		// The move action is the lift pair, slots 16 and 17, and both of those slots name the Lift
		// state.
		this.setMoveAction(ANIMATION_LIFT_MOVE);
		this.setIdleAction(ANIMATION_IDLE);
		this.setDeadAction(ANIMATION_DEAD);
		this.setHurtAction(ANIMATION_HURT);
		this.setFlashedAction(ANIMATION_FLASHED);
		this.setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
	//----------------Init---------------//
}
