/*
 * Defines the shield enemy's animation slots as LEFT/RIGHT pairs numbered 0 to 21, each static one
 * more than the one declared above it, and playAni names the animator state for each index in that
 * order. Start registers the table and assigns the move, idle, dead, hurt, flashed and
 * flash-resume pairs. No movement method is overridden here.
 */
using System;

[Serializable]
public class AIAnimation_Shield : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_IDLE_RIGHT = ANIMATION_IDLE_LEFT + 1;
	/// <summary>
	/// The awake-idle pair, slots 2 and 3, reuses the Idle state, and the awake pair at 4 and 5
	/// reuses Aim. These pairs therefore differ from idle and wait-attack only in their slot
	/// numbers.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_LEFT = ANIMATION_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_RIGHT = ANIMATION_AWAKE_IDLE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_LEFT = ANIMATION_AWAKE_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_RIGHT = ANIMATION_AWAKE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT = ANIMATION_AWAKE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_MOVE_RIGHT = ANIMATION_MOVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_LEFT = ANIMATION_MOVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_RIGHT = ANIMATION_WAIT_ATTACK_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT = ANIMATION_WAIT_ATTACK_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_RIGHT = ANIMATION_ATTACK_LEFT + 1;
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

	/// <summary>
	/// The lift pair comes after flash-resume at slots 20 and 21, and both slots name the Lift
	/// state.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_LEFT = ANIMATION_FLASH_RESUME_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_RIGHT = ANIMATION_LIFT_MOVE_LEFT + 1;

	/// <summary>
	/// Equals 22, one past LIFT_MOVE_RIGHT, which matches the 22 names in playAni; adding a slot
	/// means adding a name at the same position.
	/// </summary>
	[NonSerialized]
	private static int ANIMATION_TOTAL_COUNT = ANIMATION_LIFT_MOVE_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE = ANIMATION_AWAKE_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE = ANIMATION_AWAKE_LEFT;
	[NonSerialized]
	public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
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

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Idle", "Idle",
		"Idle", "Idle",
		"Aim", "Aim",
		"Walk Right", "Walk Left",
		"Aim", "Aim",
		"Shot", "Shot",
		"Hurt1", "Hurt2",
		"Die1", "Die2",
		"Giddy", "Giddy",
		"Giddy", "Giddy",
		"Lift", "Lift"
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);

		// Move is the slot pair 6 and 7, so the direction offset chooses between the two walk
		// states named there.
		this.setMoveAction(ANIMATION_MOVE);
		this.setIdleAction(ANIMATION_IDLE);
		this.setDeadAction(ANIMATION_DEAD);
		// Hurt1 and Hurt2 sit at slots 12 and 13, so the direction offset picks between them.
		this.setHurtAction(ANIMATION_HURT);
		this.setFlashedAction(ANIMATION_FLASHED);
		this.setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
	//----------------Init---------------//
}
