/*
 * An escorted VIP hostage for a level. It runs in from a start x, waves for help, then heads for
 * an escape x while switching between walk and run speed based on its distance from the main
 * camera. Being hit makes it run, or makes it cower if it is already running. Reaching the escape
 * x calls doVIP_GameStop; it then walks to an exit x and calls doVIP_GameOver(false), while death
 * calls doVIP_GameOver(true). speed, isWalking, isHitting and hittingTime are shared by Update and
 * the state methods, and Start must run before do_INIT because do_INIT reads _transform.
 */
using UnityEngine;

[System.Serializable]
public class AI_VIP : AI_HOSTAGE_BASE
{
	[System.NonSerialized]
	static public int ITEM_ID_FORWARD_SPEED_WALK=0;
	[System.NonSerialized]
	static public int ITEM_ID_FORWARD_SPEED_RUN=1;
	
	[System.NonSerialized]
	static public int ITEM_ID_HIT_TIME_RUN=2;
	[System.NonSerialized]
	static public int ITEM_ID_HIT_TIME_SCARE=3;
	
	[System.NonSerialized]
	static public int ITEM_ID_WITHDRAW_SPEED=4;
	
	/// <summary>
	/// A transform assigned in the inspector is used as is; otherwise Start looks it up by tag.
	/// </summary>
	public Transform start_point;
	public Transform left_bound;
	public Transform right_bound;
	public Transform escapt_point;
	public Transform exit_point;

	//----------
	private float start_point_X=10.0f;
	/// <summary>
	/// Fallback x values, used when no matching transform is found; the two bounds are offsets from
	/// the camera's x during the escort.
	/// </summary>
	private float left_bound_X=5.0f;
	private float right_bound_X=-5.0f;
	private float escapt_point_X=-50.0f;
	private float exit_point_X=-60.0f;
	
	// Distance for escort
	private float Escort_Distance;
	//----------
	
	private float speed;
	
	private bool isWalking=true;
	private bool isHitting=false;
	private float hittingTime;
	
	private bool isPass=false;

	private Transform _transform;
	private Transform _cameraTransform;


	private bool isStart=false;

	public override void Awake()
	{
	}

	public override void Start()
	{
		ModelBodyAnimator modelBodyAnimator=GetComponent<ModelBodyAnimator>();
		int animatorID=AnimatorData.Hostage;
		// Model and animator indices come from columns 1 and 2 of the VIP's MODELLIST row.
		modelBodyAnimator.SetModelIndex((int)LevelData.MODELLIST[(int)MODEL.hostage_01_01_01_vip][1],(int)LevelData.MODELLIST[(int)MODEL.hostage_01_01_01_vip][2],animatorID);
		
		
		// 取得 Model HP 資訊
		int[] levelData=LevelData.getLevelData(ConstInstance.mainLevelSelectIndex,ConstInstance.subLevelSelectIndex);
		ModelHP modelHP=GetComponent<ModelHP>();
		// HP is set from LEVEL_PASS_VALUE2 of the selected level; the escort distance below comes
		// from LEVEL_PASS_VALUE1.
		modelHP.setHP(levelData[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE2]);

		// 人質模型設定
		setProfile(LevelData.getNpcProfileData((int)PROFILE.VIP_01));
		setAIData(0);
		
		Escort_Distance=levelData[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1];
		
		if(!start_point) start_point=GameObject.FindWithTag("Vip_Start_Point").transform;
		if(start_point) start_point_X=start_point.position.x;

		if(!left_bound) left_bound=GameObject.FindWithTag("Vip_Left_Bound").transform;
		if(left_bound) left_bound_X=left_bound.position.x;

		if(!right_bound) right_bound=GameObject.FindWithTag("Vip_Right_Bound").transform;
		if(right_bound) right_bound_X=right_bound.position.x;
		
		if(!escapt_point) escapt_point=GameObject.FindWithTag("Vip_Escapt_Point").transform;
		if(escapt_point)
		{
			// 設定逃亡終點位置
			Vector3 escaptPosition=escapt_point.position;
			// The escape x is placed Escort_Distance beyond the left bound, e.g. left bound 5 and
			// distance 40 give -35. This must run after left_bound_X is read.
			escaptPosition.x=left_bound_X-Escort_Distance;
			escapt_point.position=escaptPosition;
			
			escapt_point_X=escapt_point.position.x;
		}
		
		if(!exit_point) exit_point=GameObject.FindWithTag("Vip_Exit_Point").transform;
		if(exit_point)
		{
			// 設定離開終點位置
			Vector3 exitPosition=exit_point.position;
			// The exit is always 8 units past the escape x, e.g. -35 gives -43.
			exitPosition.x=escapt_point_X-8;
			exit_point.position=exitPosition;
			
			exit_point_X=exit_point.position.x;
		}
		
		_transform=transform;
		_cameraTransform = Camera.main.transform;
		
		base.Start();
		
		
		// VIP高度是否正常
		if (_transform.position.y < 0){
			Vector3 vipPosition=_transform.position;
			vipPosition.y = 1;
			_transform.position=vipPosition;
		}
		
	}
	
 	public override void start_Attack()
	{
	}
	
	public override void stop_Attack()
	{
	}

	public override void Update()
	{
		// In STATUS_INIT the base update runs at once, but in any other status nothing happens
		// until doStart sets isStart.
		if(ai_status!=STATUS_INIT) 
			if(!isStart) return;
			
		base.Update();
		
		if(ai_status==STATUS_FORWARD)
		{
			// 步行與逃跑檢查
			if(isWalking)
			{
				// The VIP switches to run once it gets as far as camera x + left_bound_X, and back
				// to walk at camera x + right_bound_X. Between those two lines it keeps its
				// current mode.
				if (_transform.position.x  >= (_cameraTransform.position.x + left_bound_X)) {
					isWalking=false;
					speed = temp_data[ITEM_ID_FORWARD_SPEED_RUN];
				}
			}
			else if (_transform.position.x  <= (_cameraTransform.position.x + right_bound_X)) {
				isWalking=true;
				speed = temp_data[ITEM_ID_FORWARD_SPEED_WALK];
			}
			
			// 被射後計時
			if(isHitting){
				hittingTime+=Time.deltaTime;
				
				// Once ITEM_ID_HIT_TIME_RUN seconds have passed since the hit, another hit can
				// register, and a VIP still running drops back to walking.
				if(hittingTime>temp_data[ITEM_ID_HIT_TIME_RUN]){
					isHitting=false;
			
					// 跑步回復走路
					if(!isWalking)
					{
						isWalking=true;
						speed = temp_data[ITEM_ID_FORWARD_SPEED_WALK];
					}
				}
			}
		}
	}
	
	public override void doStart()
	{
		isStart=true;
	}

	// 初始
	public override void do_INIT()
	{
		Vector3 startPosition=_transform.position;
		// The target here is the absolute left_bound_X, not a position relative to the camera.
		startPosition.x=start_point_X;
		_transform.position=startPosition;
		
		start_waypointPosition=_transform.position;
		target_waypointPosition=_transform.position;
		target_waypointPosition.x=left_bound_X;
		if(Debug.isDebugBuild)Debug.Log("start_waypointPosition = "+start_waypointPosition+",target_waypointPosition="+target_waypointPosition);
		
		speed=temp_data[ITEM_ID_FORWARD_SPEED_RUN];
		ai_status=STATUS_ENTER;
	}

	// 進場
	public override void do_ENTER()
	{
		// When MoveTowards returns false the entry run is treated as done, and the VIP starts
		// waving.
		if(!MoveTowards(start_waypointPosition,target_waypointPosition,speed,true,true,true,true))
		{
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE));
			ai_status=STATUS_HELP;
		}
	}

	// 發求救簡訊
	public override void do_HELP()
	{
		RotateTowards(target.position);
		// The VIP keeps facing the target until the wave animation ends, and only then does the
		// escort begin.
		if(!aiAnimation.isPlaying())
		{
			//started to move
			aiAnimation.Play("Walk");
			
			start_waypointPosition=_transform.position;
			target_waypointPosition=_transform.position;
			if(escapt_point)target_waypointPosition.x=escapt_point_X;
			
			ai_status=STATUS_FORWARD;
			// It sets off running (isWalking false) until Update's camera checks set a walk or run
			// speed.
			speed=temp_data[ITEM_ID_FORWARD_SPEED_RUN];
			isWalking=false;
			
			// 狀態改為可點擊
			targetedStatus=TARGET_AVAILABLE;
			gameControl.updateHostage(true,this);
			gameControl.doGameStart();
		}
	}

	// 逃亡至撤離點
	public override void do_FORWARD()
	{
		if(!MoveTowards(start_waypointPosition,target_waypointPosition,speed,true,true,true,true))
		{
			if(Debug.isDebugBuild)Debug.Log("AI_VIP Play Thanks! getLeftDistance()="+(getLeftDistance()));
			
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE));
			ai_status=STATUS_THANKS;
			// isPass makes do_HIT ignore any later hits.
			isPass=true;
			
			setHurtStatus(false);
			
			gameControl.doVIP_GameStop();
		}
	}

	// 受傷
	public override void do_HIT()
	{
		// A hit is ignored while an earlier one is still being timed. A walking VIP breaks into a
		// run, and a VIP already running cowers instead.
		if(!isPass && !isHitting)
		{
			isHitting=true;
			hittingTime=0;

			if(isWalking)
			{
				isWalking=false;
				speed=temp_data[ITEM_ID_FORWARD_SPEED_RUN];
			}
			else
			{	
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_SCARE),true);
				ai_status=STATUS_AFRAID;
			}
		}
	}
	
	// 受傷-害怕
	public override void do_AFRAID()
	{
		// hittingTime keeps counting from the hit, so the scare time includes any time already
		// spent running.
		hittingTime+=Time.deltaTime;
				
		if(hittingTime>temp_data[ITEM_ID_HIT_TIME_SCARE])
		{
			stopAFRAID();
		}
		else if (transform.position.x  >= (_cameraTransform.position.x + left_bound_X)) 
		{
			stopAFRAID();
			isWalking=false;
			speed = temp_data[ITEM_ID_FORWARD_SPEED_RUN];
		}
		else if (transform.position.x  <= (_cameraTransform.position.x + right_bound_X)) 
		{
			stopAFRAID();
			isWalking=true;
			speed = temp_data[ITEM_ID_FORWARD_SPEED_WALK];
		}

	}
	
	public override void stopAFRAID()
	{
		// Clearing isHitting lets the next hit register.
		isHitting=false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_SCARE),false);
		ai_status=STATUS_FORWARD;
	}

  // 撤離成功
	public override void do_THANKS()
	{

		RotateTowards(target.position);
		if(!aiAnimation.isPlaying())
		{
			//started to move
			aiAnimation.Play("Walk");
			
			start_waypointPosition=_transform.position;
			target_waypointPosition=_transform.position;
			if(exit_point)target_waypointPosition.x=exit_point_X;
			// The withdraw speed is fixed at 2.0.
			speed=2.0f;

			ai_status=STATUS_WITHDRAW;
		}
	}

	// 離開遊戲
	public override void do_WITHDRAW()
	{
		if(!MoveTowards(start_waypointPosition,target_waypointPosition,speed,true,true,true,true))
		{
			
			gameControl.doVIP_GameOver(false);
			
			ai_status=STATUS_RUNAWAY;

		}
	}
	
	public override void do_DEAD()
	{
		gameControl.doVIP_GameOver(true);
		base.do_DEAD();
	}
	
	public override int  getLeftDistance()
	{
		// The result is the distance left to the escape x, capped at Escort_Distance and rounded.
		// For example, x = -20 with escape -35 gives 15, and x = 10 gives min(40, 45) = 40.
		return Mathf.RoundToInt(Mathf.Min(Escort_Distance,(transform.position.x-escapt_point_X)));
	}
}
