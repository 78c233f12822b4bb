/*
 * Numbers a soldier's actions 0 to 25 and maps each one, in playAni, to the animator state it
 * plays, indexed by that number. Start registers the table and the move, idle, dead, hurt, flashed
 * and flash-resume actions with the base class. Each id is declared as the previous one plus one,
 * and each alias copies the LEFT id of its pair. Declaration order therefore fixes every number
 * and must match the table's order.
 */
using System;

/// <summary>
/// A soldier's actions in left/right pairs. The ids are the action numbers of the AI tables
/// (LevelData.NPC_AI_DATA): ANIMATION_ATTACK is 8 there. AWAKE is the rise from cover, AWAKE_IDLE
/// the wait behind it.
/// </summary>
[Serializable]
public class AIAnimation_Enemy : AIAnimation_Base
{
	/// <summary>
	/// Left at the default 0, which starts the chain: IDLE 0, MOVE 2, AWAKE_IDLE 4, ATTACK_POSTURE
	/// 6, ATTACK 8, LOAD 10, RELOAD 12, HURT 14, DEAD 16, FLASHED 18, FLASH_RESUME 20, LIFT_MOVE
	/// 22, AWAKE 24.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_IDLE_RIGHT = ANIMATION_IDLE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT = ANIMATION_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_MOVE_RIGHT = ANIMATION_MOVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_LEFT = ANIMATION_MOVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_RIGHT = ANIMATION_AWAKE_IDLE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_POSTURE_LEFT = ANIMATION_AWAKE_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_POSTURE_RIGHT = ANIMATION_ATTACK_POSTURE_LEFT + 1;
	/// <summary>
	/// ATTACK_POSTURE_RIGHT (7) plus one gives 8, the attack number the AI tables use. A pair
	/// inserted above this shifts it and every later id, and needs two matching names in playAni.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT = ANIMATION_ATTACK_POSTURE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_RIGHT = ANIMATION_ATTACK_LEFT + 1;
	/// <summary>
	/// From here the numbering departs from the bosses': 10 is LOAD here but the right-hand weapon
	/// attack there.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_LOAD_LEFT = ANIMATION_ATTACK_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_LOAD_RIGHT = ANIMATION_LOAD_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_RELOAD_LEFT = ANIMATION_LOAD_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_RELOAD_RIGHT = ANIMATION_RELOAD_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_HURT_LEFT = ANIMATION_RELOAD_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_HURT_RIGHT = ANIMATION_HURT_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_LEFT = ANIMATION_HURT_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_RIGHT = ANIMATION_DEAD_LEFT + 1;
	/// <summary>
	/// FLASHED plays "Giddy" and FLASH_RESUME plays "Idle". AWAKE_IDLE also plays "Idle",
	/// ATTACK_POSTURE plays "Aim", and LIFT_MOVE and AWAKE both play "Lift".
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_FLASHED_LEFT = ANIMATION_DEAD_RIGHT + 1;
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
	public static int ANIMATION_AWAKE_LEFT = ANIMATION_LIFT_MOVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_RIGHT = ANIMATION_AWAKE_LEFT + 1;

	/// <summary>
	/// Static initializers run in declaration order, so these aliases must stay below the ids they
	/// copy, or they would read 0.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE = ANIMATION_AWAKE_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_ATTACK_POSTURE = ANIMATION_ATTACK_POSTURE_LEFT;
	[NonSerialized]
	public static int ANIMATION_ATTACK = ANIMATION_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_LOAD = ANIMATION_LOAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_RELOAD = ANIMATION_RELOAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_HURT = ANIMATION_HURT_LEFT;
	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_FLASHED = ANIMATION_FLASHED_LEFT;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME = ANIMATION_FLASH_RESUME_LEFT;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE = ANIMATION_LIFT_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE = ANIMATION_AWAKE_LEFT;

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Idle", "Idle",
		"Walk", "Walk",
		"Idle", "Idle",
		"Aim", "Aim",
		"Shot", "Shot",
		"Load", "Load",
		"Reload", "Reload",
		"Hurt1", "Hurt2",
		"Die1", "Die2",
		"Giddy", "Giddy",
		"Idle", "Idle",
		"Lift", "Lift",
		"Lift", "Lift"
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);

		this.setMoveAction(ANIMATION_MOVE);
		this.setIdleAction(ANIMATION_IDLE);
		this.setDeadAction(ANIMATION_DEAD);
		this.setHurtAction(ANIMATION_HURT);
		this.setFlashedAction(ANIMATION_FLASHED);
		this.setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
	//----------------Init---------------//
}
