/*
 * Maps a hostage's animation slots to named animator states and chooses which one plays as it
 * moves. Slots are static ints laid out as LEFT/RIGHT pairs numbered 0 to 21, and playAni gives
 * the state name for each index in that same order. Start hands the table to the base class and
 * sets the move, idle and dead pairs. SetSpeed and SetLiftSpeed then add the current direction to
 * the move or idle slot and play the name found there.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation_Hostage : AIAnimation_Base
{
	// Standing

	[NonSerialized]
	public static int ANIMATION_WALK_LEFT;
	/// <summary>
	/// Static initializers run in textual order, so each slot is one more than the one above it:
	/// WALK_LEFT keeps the default 0, WALK_RIGHT is 1, and so on up to DEAD_2 at 9. Moving a
	/// declaration above the field it adds to would make it read 0.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_WALK_RIGHT = ANIMATION_WALK_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_RUN_LEFT = ANIMATION_WALK_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_RUN_RIGHT = ANIMATION_RUN_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_WAVE_LEFT = ANIMATION_RUN_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_WAVE_RIGHT = ANIMATION_WAVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_SCARE_LEFT = ANIMATION_WAVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_SCARE_RIGHT = ANIMATION_SCARE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_1 = ANIMATION_SCARE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_2 = ANIMATION_DEAD_1 + 1;

	// Kidnapper

	[NonSerialized]
	public static int ANIMATION_DEAD_KIDNAPPED_1 = ANIMATION_DEAD_2 + 1;
	[NonSerialized]
	public static int ANIMATION_DEAD_KIDNAPPED_2 = ANIMATION_DEAD_KIDNAPPED_1 + 1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_KIDNAPPED_LEFT = ANIMATION_DEAD_KIDNAPPED_2 + 1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_KIDNAPPED_RIGHT = ANIMATION_FLASHED_KIDNAPPED_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_FLASH_KIDNAPPED_RESUME_LEFT = ANIMATION_FLASHED_KIDNAPPED_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_FLASH_KIDNAPPED_RESUME_RIGHT = ANIMATION_FLASH_KIDNAPPED_RESUME_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_LIFT_KIDNAPPED_MOVE_LEFT = ANIMATION_FLASH_KIDNAPPED_RESUME_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_LIFT_KIDNAPPED_MOVE_RIGHT = ANIMATION_LIFT_KIDNAPPED_MOVE_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_WAVE_KIDNAPPED_LEFT = ANIMATION_LIFT_KIDNAPPED_MOVE_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_WAVE_KIDNAPPED_RIGHT = ANIMATION_WAVE_KIDNAPPED_LEFT + 1;
	[NonSerialized]
	public static int ANIMATION_IDLE_KIDNAPPED_LEFT = ANIMATION_WAVE_KIDNAPPED_RIGHT + 1;
	[NonSerialized]
	public static int ANIMATION_IDLE_KIDNAPPED_RIGHT = ANIMATION_IDLE_KIDNAPPED_LEFT + 1;

	/// <summary>
	/// Equals 22, one past the last slot, which matches the length of playAni; each new slot needs
	/// a name at the same position.
	/// </summary>
	[NonSerialized]
	private static int ANIMATION_TOTAL_COUNT = ANIMATION_IDLE_KIDNAPPED_RIGHT + 1;

	/// <summary>
	/// The unsuffixed names alias the LEFT slot of each pair, so adding a direction of 0 or 1
	/// reaches the LEFT or RIGHT entry.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_WALK = ANIMATION_WALK_LEFT;
	[NonSerialized]
	public static int ANIMATION_RUN = ANIMATION_RUN_LEFT;
	[NonSerialized]
	public static int ANIMATION_WAVE = ANIMATION_WAVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_SCARE = ANIMATION_SCARE_LEFT;
	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_1;
	[NonSerialized]
	public static int ANIMATION_DEAD_KIDNAPPED = ANIMATION_DEAD_KIDNAPPED_1;
	[NonSerialized]
	public static int ANIMATION_FLASHED_KIDNAPPED = ANIMATION_FLASHED_KIDNAPPED_LEFT;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME_KIDNAPPED = ANIMATION_FLASH_KIDNAPPED_RESUME_LEFT;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_KIDNAPPED = ANIMATION_LIFT_KIDNAPPED_MOVE_LEFT;
	[NonSerialized]
	public static int ANIMATION_WAVE_KIDNAPPED = ANIMATION_WAVE_KIDNAPPED_LEFT;
	[NonSerialized]
	public static int ANIMATION_IDLE_KIDNAPPED = ANIMATION_IDLE_KIDNAPPED_LEFT;

	// state name
	[NonSerialized]
	public static string[] playAni = new string[] {
		"Run", "Run",
		"Run", "Run",
		"Wave", "Wave",
		"Scare", "Scare",
		"Die1", "Die2",

		// kidnapped
		"Die1", "Die2",
		"Giddy", "Giddy",
		"Giddy", "Giddy",
		"Lift", "Lift",
		"Thank", "Thank",
		"Idle", "Idle",
	};

	//----------------Init---------------//
	public override void Start()
	{
		this.SetStateName(playAni);

		this.setMoveAction(ANIMATION_RUN);
		// playAni also names the walk pair Run, so idle and moving share one state, and SetSpeed
		// tells them apart only by its second argument.
		this.setIdleAction(ANIMATION_WALK);
		this.setDeadAction(ANIMATION_DEAD);
		// The table has no hurt pair, so -1 is passed instead of a slot index.
		this.setHurtAction(-1);
	}
	//----------------Init---------------//

	public override void SetSpeed(float speed)
	{
		// Above 0.8 the move slot is used. With direction 1, a speed of 1.0 plays stateName[2 +
		// 1], while a speed of 0.5 plays stateName[0 + 1].
		if(speed > 0.8f)
			modelAnimation.Play(stateName[moveAction+this.getDirection()],1.0f);
		else
			modelAnimation.Play(stateName[idleAction+this.getDirection()],0f);
	}

	public override void SetLiftSpeed(float speed)
	{
		// Uses the same threshold and slot choice as SetSpeed, but Play gets no second argument.
		if(speed > 0.8f)
			modelAnimation.Play(stateName[moveAction+this.getDirection()]);
		else
			modelAnimation.Play(stateName[idleAction+this.getDirection()]);
	}
}
