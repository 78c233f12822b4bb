/*
 * Gives the armoured-flyer boss a fixed set of action numbers and, in playAni, the animator state
 * each one plays. Start hands that table to the base class and names which numbers serve as its
 * move, idle, dead and hurt actions. Ids run from 0 to 37, with each even LEFT id followed by its
 * RIGHT id one higher. playAni is indexed by these ids, so the two must stay in step entry for
 * entry. Each single-name alias copies the LEFT id of its pair.
 */
using System;

/// <summary>
/// The boss the armoured flyer: the heavy rifle, then the cannon, then the PDW; he flies in, lands and shields.
/// Its actions in left/right pairs, laid out as the other bosses' so that ANIMATION_ATTACK (8),
/// ANIMATION_RWEAPON_ATTACK (10) and ANIMATION_LWEAPON_ATTACK (12) are the action numbers of
/// the boss AI tables (LevelData.NPC_AI_DATA).
/// </summary>
[Serializable]
public class AIAnimation_Boss_IronMan : AIAnimation_Base
{
	/// <summary>
	/// A position in playAni is the action number, so the table needs one entry for each of these
	/// 38 ids. A new pair goes on at 38 and 39, with two names appended to the table.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_IDLE_LEFT = 0;
	[NonSerialized]
	public static int ANIMATION_IDLE_RIGHT = 1;
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT = 2;
	[NonSerialized]
	public static int ANIMATION_MOVE_RIGHT = 3;
	[NonSerialized]
	public static int ANIMATION_BACK_MOVE_LEFT = 4;
	[NonSerialized]
	public static int ANIMATION_BACK_MOVE_RIGHT = 5;
	/// <summary>
	/// SIDE_MOVE's pair plays "Left" (6) and "Right" (7) rather than one shared state.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_SIDE_MOVE_LEFT = 6;
	[NonSerialized]
	public static int ANIMATION_SIDE_MOVE_RIGHT = 7;
	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT = 8;
	[NonSerialized]
	public static int ANIMATION_ATTACK_RIGHT = 9;
	[NonSerialized]
	public static int ANIMATION_RWEAPON_ATTACK_LEFT = 10;
	[NonSerialized]
	public static int ANIMATION_RWEAPON_ATTACK_RIGHT = 11;
	[NonSerialized]
	public static int ANIMATION_LWEAPON_ATTACK_LEFT = 12;
	[NonSerialized]
	public static int ANIMATION_LWEAPON_ATTACK_RIGHT = 13;
	[NonSerialized]
	public static int ANIMATION_LOAD_LEFT = 14;
	[NonSerialized]
	public static int ANIMATION_LOAD_RIGHT = 15;
	[NonSerialized]
	public static int ANIMATION_RELOAD_LEFT = 16;
	[NonSerialized]
	public static int ANIMATION_RELOAD_RIGHT = 17;
	/// <summary>
	/// Hurt and dead are the pairs whose RIGHT id plays a different state: 18 plays "Hurt1" and 19
	/// "Hurt2", 20 plays "Die1" and 21 "Die2".
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_HURT_LEFT = 18;
	[NonSerialized]
	public static int ANIMATION_HURT_RIGHT = 19;
	[NonSerialized]
	public static int ANIMATION_DEAD_LEFT = 20;
	[NonSerialized]
	public static int ANIMATION_DEAD_RIGHT = 21;
	[NonSerialized]
	public static int ANIMATION_FIGHTOFF_LEFT = 22;
	[NonSerialized]
	public static int ANIMATION_FIGHTOFF_RIGHT = 23;
	[NonSerialized]
	public static int ANIMATION_INTERRUPT_LEFT = 24;
	[NonSerialized]
	public static int ANIMATION_INTERRUPT_RIGHT = 25;
	/// <summary>
	/// LIFT_MOVE (26, 27) and AWAKE (28, 29) both play "Lift", AWAKE_IDLE (30, 31) plays "Idle",
	/// END_MOVE plays "Land", BACK_MOVE2 plays "Fly" and SHIELD_IDLE (36, 37) plays "Shield".
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_LEFT = 26;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_RIGHT = 27;
	[NonSerialized]
	public static int ANIMATION_AWAKE_LEFT = 28;
	[NonSerialized]
	public static int ANIMATION_AWAKE_RIGHT = 29;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_LEFT = 30;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_RIGHT = 31;
	[NonSerialized]
	public static int ANIMATION_END_MOVE_LEFT = 32;
	[NonSerialized]
	public static int ANIMATION_END_MOVE_RIGHT = 33;
	[NonSerialized]
	public static int ANIMATION_BACK_MOVE2_LEFT = 34;
	[NonSerialized]
	public static int ANIMATION_BACK_MOVE2_RIGHT = 35;
	[NonSerialized]
	public static int ANIMATION_SHIELD_IDLE_LEFT = 36;
	[NonSerialized]
	public static int ANIMATION_SHIELD_IDLE_RIGHT = 37;

	/// <summary>
	/// Static initializers run in declaration order, so each alias must stay below the id it
	/// copies; declared above it, the alias would read 0 and point at idle. ANIMATION_IDLE is 0 and
	/// ANIMATION_HURT is 18.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_BACK_MOVE = ANIMATION_BACK_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_SIDE_MOVE = ANIMATION_SIDE_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_ATTACK = ANIMATION_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_RWEAPON_ATTACK = ANIMATION_RWEAPON_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_LWEAPON_ATTACK = ANIMATION_LWEAPON_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_LOAD = ANIMATION_LOAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_RELOAD = ANIMATION_RELOAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_HURT = ANIMATION_HURT_LEFT;
	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_LEFT;
	[NonSerialized]
	public static int ANIMATION_FIGHTOFF = ANIMATION_FIGHTOFF_LEFT;
	[NonSerialized]
	public static int ANIMATION_INTERRUPT = ANIMATION_INTERRUPT_LEFT;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE = ANIMATION_LIFT_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE = ANIMATION_AWAKE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE = ANIMATION_AWAKE_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_END_MOVE = ANIMATION_END_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_BACK_MOVE2 = ANIMATION_BACK_MOVE2_LEFT;
	[NonSerialized]
	public static int ANIMATION_SHIELD_IDLE = ANIMATION_SHIELD_IDLE_LEFT;

	// state name, by action number
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Idle", "Idle",
		"Walk", "Walk",
		"Back", "Back",
		"Left", "Right",
		"Shot", "Shot",
		"ShotR", "ShotR",
		"ShotL", "ShotL",
		"Load", "Load",
		"Reload", "Reload",
		"Hurt1", "Hurt2",
		"Die1", "Die2",
		"FightOff", "FightOff",
		"Interrupt", "Interrupt",
		"Lift", "Lift",
		"Lift", "Lift",
		"Idle", "Idle",
		"Land", "Land",
		"Fly", "Fly",
		"Shield", "Shield"
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);

		this.setMoveAction(ANIMATION_MOVE);
		this.setIdleAction(ANIMATION_IDLE);
		this.setDeadAction(ANIMATION_DEAD);
		this.setHurtAction(ANIMATION_HURT);
		// The table holds no flash action, so -1 goes in place of an action number for both the
		// flashed and the flash-resume action.
		this.setFlashedAction(-1);
		this.setFlashResumeAction(-1);
	}
	//----------------Init---------------//
}
