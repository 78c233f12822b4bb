/*
 * Drives an animal NPC through a three-step state machine polled from Update: INIT reads its
 * settings, FORWARD moves it along waypoints, and RUNAWAY removes it. Settings arrive in AI_Data,
 * which Start converts into the float array temp_data, read through the ITEM_ID indices. do_DEAD
 * sets isHitting when the animal is not being hunted. That flag changes the speed chosen in
 * do_FORWARD and decides whether do_RUNAWAY erases the animal from gameControl.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_ANIMAL : AI_Base
{
	////////////////////BASIC     //////////////
	[NonSerialized]
	protected static int STATUS_INIT; // 初始化
	protected int ai_status = STATUS_INIT;

	[NonSerialized]
	protected static int STATUS_FORWARD = 1;
	[NonSerialized]
	protected static int STATUS_RUNAWAY = 2;

	[NonSerialized]
	public static int ITEM_ID_GAME_MODE = 0;

	[NonSerialized]
	public static int ITEM_ID_ACTION_MODE = 1;

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_LEFT = 2;
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_RIGHT = 3;
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED = 4;

	[NonSerialized]
	public static int ITEM_ID_FLEE_SPEED_LEFT = 5;
	[NonSerialized]
	public static int ITEM_ID_FLEE_SPEED_RIGHT = 6;
	[NonSerialized]
	public static int ITEM_ID_FLEE_SPEED = 7;

	protected bool isHitting;
	protected bool isHunting;
	protected bool isFly;

	public override void Start()
	{
		base.Start();

		if(AI_Data != null)
			temp_data = AI_Base.ArrayConvertToFloat(AI_Data);

		// 調整起始位置
		if(curWayPoint)
			this.transform.position = curWayPoint.transform.position;

		// MoveTowards treats anything closer than 0.5 units to the target as already reached and
		// does not move it.
		minumumStopRange = 0.5f;
	}

	public override void Update()
	{
		base.Update();

		if(isPaused) return;

		if(ai_status == STATUS_INIT)
			do_INIT();
		else if(ai_status == STATUS_FORWARD)
			do_FORWARD();
		else if(ai_status == STATUS_RUNAWAY)
			do_RUNAWAY();
	}

	//----------------State-----------------//
	public override void do_INIT()
	{
		isHunting = temp_data[ITEM_ID_GAME_MODE] == 1; // 狩獵模式, 可以被射殺

		//init
		curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
		this.setWaypoint(false);

		aiAnimation.Play(aiAnimation.getState(AIAnimation_Animal.ANIMATION_MOVE), 0f, false);

		// Outside hunting mode, do_DEAD never reaches the base death path, so the dead object is
		// discarded up front.
		if(!isHunting && hpScript.deadObject)
			GameObject.Destroy(hpScript.deadObject);

		isFly = temp_data[ITEM_ID_ACTION_MODE] == 1;

		if(isFly)  // Fly mode
		{
			// Flight removes the CharacterController, so the animal is moved only by writing
			// transform.position in MoveTowards.
			setAnimatePhysics(false);

			CharacterController controller = this.gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
			if(controller)
				GameObject.Destroy(controller);
		}

		ai_status = STATUS_FORWARD;
	}
	public override void do_FORWARD()
	{
		// For example, a hit, dynamic animal facing direction 1 reads temp_data[5 + 1], the right
		// flee speed, while an unhit, non-dynamic one reads temp_data[4].
		currentSpeedIdx = !isHitting ? (isDynamic ? ITEM_ID_FORWARD_SPEED_LEFT + aiAnimation.getDirection() : ITEM_ID_FORWARD_SPEED) : (isDynamic ? ITEM_ID_FLEE_SPEED_LEFT + aiAnimation.getDirection() : ITEM_ID_FLEE_SPEED);
		if(!isFly ? doMove(temp_data[currentSpeedIdx]) : doFlyMove(temp_data[currentSpeedIdx]))
		{
			// At a turn point the animal continues to the next waypoint. Any other dodge setting
			// ends the walk and sends it to RUNAWAY on the next frame.
			if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)
				PickNextWaypoint(false);
			else
				ai_status = STATUS_RUNAWAY;
		}
	}

	public override void do_RUNAWAY()
	{
		if(!isHitting)
		{
			// 被射到時 game flow 會刪物件, 所以這裡不必再刪
			gameControl.eraseNpc(this.gameObject);
		}

		if(hpScript.deadObject)
			GameObject.Destroy(hpScript.deadObject);

		GameObject.Destroy(this.gameObject);
	}
	//----------------State-----------------//

	//----------------Animation-----------------//
	public override void do_DEAD()
	{
		if(!isHunting) // 如果是自己跑走不要中彈死亡
		{
			// Setting this flag switches do_FORWARD to flee speeds and stops do_RUNAWAY from
			// erasing the NPC.
			isHitting = true;
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Animal.ANIMATION_MOVE), 1.0f, false); // turn off hitting animation
		}
		else // 被狩獵後要乖乖死掉
		{
			gameControl.updateMeat(NpcID);
			base.do_DEAD();
		}
	}
	//----------------Animation-----------------//

	//--------------Move-------------//
	public override bool doFlyMove(float speed)
	{
		// For a Follow_Camera waypoint, the target is re-read from its transform every frame and
		// offset by randomRange; otherwise the fixed target_waypointPosition is used. The negation
		// turns MoveTowards' still-moving result into true on arrival.
		return !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ? target_waypointPosition : (curWayPoint.transform.position + randomRange), speed);
	}

	public override bool MoveTowards(Vector3 startPosition, Vector3 targetPosition, float speed)
	{
		Vector3 movement = targetPosition - this.transform.position;
		bool isArrived = false;
		if (movement.magnitude >= minumumStopRange)
		{
			//轉向
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(movement), rotationSpeed * Time.deltaTime);
			this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);

			//前進
			Vector3 velocity = movement.normalized * speed;

			// Only the dynamic x offset is scaled by deltaTime; movement itself is not. The offset
			// is -dynamicSpeed when the direction is non-zero and +dynamicSpeed otherwise, and it
			// is zero unless the animal is dynamic and the waypoint follows the camera.
			Vector3 baseMovement = movement + (!isDynamic ? Vector3.zero : (!curWayPoint.Follow_Camera ? Vector3.zero : new Vector3(aiAnimation.getDirection()!=0 ? -dynamicSpeed : dynamicSpeed, 0, 0))) * Time.deltaTime;
			// The animal counts as arrived once this frame's step covers the remaining
			// baseMovement length. At speed 5 and deltaTime 0.02 the step is 0.1, so 0.08 left
			// counts as arrived.
			if (!(velocity.magnitude * Time.deltaTime < baseMovement.magnitude))
				isArrived = true;

			this.transform.position += velocity * Time.deltaTime;
			aiAnimation.SetSpeed(speed);

			if(isArrived)
			{
				stopMove(targetPosition, false, false);
				return false;
			}
			else
				return true;
		}
		else
		{
			aiAnimation.SetSpeed(0);
			return false;
		}
	}
	//--------------Move-------------//
}
