/*
 * Defines the motorcycle rider's animation slots as LEFT/RIGHT pairs numbered 0 to 15, and playAni
 * gives the animator state name for each index in order. Start registers the table and assigns the
 * ride pair as the move action, along with the idle, dead, hurt, flashed and flash-resume pairs.
 * The empty SetSpeed override keeps speed changes from switching the playing state.
 */
using System;

[Serializable]
public class AIAnimation_Motorcycle : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_IDLE_RIGHT = ANIMATION_IDLE_LEFT + 1;
	/// <summary>
	/// Ride occupies slots 2 and 3. Each slot is one more than the static declared above it,
	/// because static initializers run in textual order.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_RIDE_LEFT = ANIMATION_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_RIDE_RIGHT = ANIMATION_RIDE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_LEFT = ANIMATION_RIDE_RIGHT + 1;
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
	/// Equals 16, one past FLASH_RESUME_RIGHT, which matches the 16 names in playAni.
	/// </summary>
	[NonSerialized]
	private static int ANIMATION_TOTAL_COUNT = ANIMATION_FLASH_RESUME_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_RIDE = ANIMATION_RIDE_LEFT;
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

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Idle", "Idle",
		"Ride", "Ride",
		"Aim", "Aim",
		"Shot", "Shot",
		"Hurt1", "Hurt2",
		"Die1", "Die2",
		"Giddy", "Giddy",
		"Giddy", "Giddy"
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);

		// Both ride slots name the Ride state, so a change of direction does not alter which state
		// the move action plays.
		this.setMoveAction(ANIMATION_RIDE);
		this.setIdleAction(ANIMATION_IDLE);
		this.setDeadAction(ANIMATION_DEAD);
		// Hurt slots 8 and 9 name Hurt1 and Hurt2, so the direction offset chooses between two
		// different hurt states.
		this.setHurtAction(ANIMATION_HURT);
		this.setFlashedAction(ANIMATION_FLASHED);
		this.setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
	//----------------Init---------------//

	public override void SetSpeed(float speed) {}
}
