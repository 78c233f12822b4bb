/*
 * Defines a tower enemy's animation slots as four LEFT/RIGHT pairs numbered 0 to 7, and playAni
 * names the animator state for each index in order. Start only registers that table. Unlike the
 * other enemy animation classes, it sets no move, idle, dead or hurt action.
 */
using System;

[Serializable]
public class AIAnimation_Tower : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_LEFT;

	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE_RIGHT = ANIMATION_AWAKE_IDLE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_LEFT = ANIMATION_AWAKE_IDLE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_AWAKE_RIGHT = ANIMATION_AWAKE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_LEFT = ANIMATION_AWAKE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_RIGHT = ANIMATION_WAIT_ATTACK_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT = ANIMATION_WAIT_ATTACK_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_ATTACK_RIGHT = ANIMATION_ATTACK_LEFT + 1;

	[NonSerialized]
	private static int ANIMATION_TOTAL_COUNT = ANIMATION_ATTACK_RIGHT + 1;

	/// <summary>
	/// ANIMATION_IDLE aliases the awake-idle pair, slots 0 and 1, which name the Idle state; the
	/// table has no other idle pair.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_AWAKE_IDLE_LEFT;
	[NonSerialized]
	public static int ANIMATION_AWAKE = ANIMATION_AWAKE_LEFT;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK = ANIMATION_WAIT_ATTACK_LEFT;
	[NonSerialized]
	public static int ANIMATION_ATTACK = ANIMATION_ATTACK_LEFT;

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Idle", "Idle",
		"Aim", "Aim",
		"Aim", "Aim",
		"Shot", "Shot"
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);
	}
	//----------------Init---------------//
}
