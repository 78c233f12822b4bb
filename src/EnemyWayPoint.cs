/*
 * Keeps a shared registry of the enemy spawn waypoints in the scene and answers path lookups over
 * it. Each waypoint belongs to a group (pointID) and has a place in that group's path (stepID),
 * and points are often passed around packed as pointID*100+stepID. RebuildWaypointList collects
 * the scene's components into waypoints and groups the ones allowed at the current sub-level into
 * waypointHashtable. It then maps each level NPC slot to the start points it can spawn from in
 * NpcIDHashtable, and refreshes each point's same-group links. The Find family and isEndPoint read
 * waypointHashtable, so it must be built before they are called.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(FollowCamera))]
public class EnemyWayPoint : MonoBehaviour {

	public static bool testMode = false;
	/// <summary>
	/// Every other point in waypoints with the same pointID, filled by
	/// RecalculateConnectedWaypoints; OnDrawGizmosSelected draws lines to the neighbouring steps
	/// among them.
	/// </summary>
	[HideInInspector]
	public UnityScript.Lang.Array connected = new UnityScript.Lang.Array();
	/// <summary>
	/// Shared by all instances: every EnemyWayPoint found in the scene, or only the
	/// collider-selected points after RebuildWaypointList(int).
	/// </summary>
	public static UnityScript.Lang.Array waypoints = new UnityScript.Lang.Array();	
	/// <summary>
	/// Distance to each entry of connected, in the same order; only filled in debug builds.
	/// </summary>
	[HideInInspector]
	public float[] distance ;
	/// <summary>
	/// Maps pointID to an Array of that group's points, holding only points whose enableLevel does
	/// not exceed the selected sub-level.
	/// </summary>
	public static System.Collections.Hashtable waypointHashtable = new System.Collections.Hashtable();
	/// <summary>
	/// Maps a level NPC slot index to an Array of packed indices of the start points that slot can
	/// spawn from.
	/// </summary>
	public static System.Collections.Hashtable NpcIDHashtable = new System.Collections.Hashtable();	
	
	
	[ContextMenu("Update Waypoints")]
	public virtual void UpdateWaypoints() {
		// The forced rescan is needed because RebuildWaypointList keeps an already non-empty list.
		getAllPoints(true);
		RebuildWaypointList();
	}

	[ContextMenu("GenerateWayPointName")]
	public virtual void GenerateWayPointName() {
		getAllPoints(true);
		RebuildWaypointList();
		foreach(EnemyWayPoint point in waypoints){
			Transform pointTransform = point.gameObject.transform;
			// The zero-padded group, the step and the note: pointID 7, stepID 2 and note "A" give
			// "0007-2_A".
			pointTransform.name = string.Format("{0:0000}",point.pointID)+"-"+point.stepID+"_"+point.note;
		}
	}
	
	[HideInInspector]
	public int nextPointID = 0;
	[ContextMenu("getNextPointID")]
	public virtual void getNextPointID() {
		getAllPoints(true);
		RebuildWaypointList();
		// Ends one above the highest pointID in the scene, so groups 3 and 8 give 9.
		nextPointID = 0;
		
		foreach(EnemyWayPoint point in waypoints){
			if(point.pointID >= nextPointID){
				nextPointID = point.pointID + 1;
			}
		}
	}
	
	[ContextMenu("TestAllWaypoints")]
	public virtual void TestAllWaypoints() {
		getAllPoints(true);		
		RebuildWaypointList();
		bool foundEndStep = false;
		string stepLevelName = string.Empty;
		string[] skipStepLevelNames = new string[]{"Lift","Awake","Helicopter"};
		bool foundSkip = false;
		
		// A group with no exit point is reported; the step-0 note names it, and it is only a
		// warning when that note contains one of the skip words.
		foreach(int stepPointID in waypointHashtable.Keys){
			foundEndStep = false;
			stepLevelName = string.Empty;
			foreach(EnemyWayPoint point in waypointHashtable[stepPointID] as UnityScript.Lang.Array){
				if(point.Exit_Point)
					foundEndStep = true;
				if(point.stepID==0){
					stepLevelName = point.note;
				}	
			} // foreach
	
			if(!foundEndStep){
				foundSkip = false;
				for(int i=0;i<skipStepLevelNames.Length;i++){
					if(stepLevelName.Contains(skipStepLevelNames[i])){
						foundSkip = true;
						break;
					}
				}
				
				if(foundSkip){
					if(Debug.isDebugBuild)
						Debug.LogWarning("出兵點群組 "+stepPointID+"("+stepLevelName+") 沒有設定出場點!!(可忽略)");
				}else{
					if(Debug.isDebugBuild)
						Debug.LogError("出兵點群組 "+stepPointID+"("+stepLevelName+") 沒有設定出場點!!");
				}
			}
			
		} // foreach
		
		//check npc type and ai type
		NPC_TYPE[] npc_type = {
			NPC_TYPE.SHORT,
			NPC_TYPE.MIDDLE,
			NPC_TYPE.LONG,
			NPC_TYPE.GRENADE,
			NPC_TYPE.SHIELD
		};
		
		// The summed values serve as a mask, and filterNpcType turns it back into the list of
		// NPC_TYPE values whose bits all lie inside it.
		int allNpcEnumSum = 0;
		for( int i=0;i<npc_type.Length;i++)  allNpcEnumSum += (int)npc_type[i];
		
		UnityScript.Lang.Array current_npcType ;
		UnityScript.Lang.Array before_npcType = filterNpcType(allNpcEnumSum);
		UnityScript.Lang.Array current_aiType = null;
		
		foreach(EnemyWayPoint point in waypoints){ 	
			// Only start points are checked: step 0, or the last step of a two-way group, which
			// checkNpc pairs with step 0.
			if(point.stepID==0 || (point.TwoWay_Support && isEndStepPoint(point))){	
				if(point.flags_NpcType==0){
					if(Debug.isDebugBuild)
						Debug.LogError("Error! 這一點沒有設定可用的 NPC 種類 : "+point.pointID+"-"+point.stepID);
					continue ;
				}else{
					current_npcType = filterNpcType(point.flags_NpcType);
				}
				
				//search all possible NPC type & NPC AI
				foreach(int pre_npc_type in before_npcType){
					foreach(int cur_npc_type in current_npcType){
						
						// A point type counts only when all its bits lie within an allowed type;
						// it then needs a non-zero AI mask of the matching kind that decodes to at
						// least one value.
						if((cur_npc_type&pre_npc_type)==cur_npc_type){
							
							if( cur_npc_type != (int)NPC_TYPE.SHIELD && point.flags_AI_Type==0){ // no shield
								if(Debug.isDebugBuild)
									Debug.LogError("Error! 這一點沒有設定可用的一般敵兵AI種類 : "+point.pointID+"-"+point.stepID);
								continue ;
							}else if(cur_npc_type == (int)NPC_TYPE.SHIELD && point.flags_AI_Type_Shield==0){ // no shield
								if(Debug.isDebugBuild)
									Debug.LogError("Error! 這一點沒有設定可用的盾牌兵AI種類 : "+point.pointID+"-"+point.stepID);
								continue ;
							}else{
								// 32 is treated as the shield NPC type here. It selects the shield
								// AI mask, read against the shield AI enum (6), and also sets which
								// missing-mask error is reported.
								current_aiType = (cur_npc_type==(int)NPC_TYPE.SHIELD)?filterAIType(6, point.flags_AI_Type_Shield):filterAIType(point.flags_AI_Type);
								// filterAIType keeps only enum values wholly contained in the
								// mask, so a non-zero mask can still decode to nothing.
								if(current_aiType.length==0){
									if(Debug.isDebugBuild)
										Debug.LogError("Error! 無法解析出可用的AI種類 : "+point.pointID+"-"+point.stepID);
									continue ;
								}							
							} // if
							
						} // if cur_npc_type & pre_npc_type == cur_npc_type  	
						
					} // foreach			 
				} // foreach
			} // if
		} // foreach
		
		// checkwaypoint
		foreach(EnemyWayPoint point in waypoints){ 	
			// Start points at or below y = 0 are flagged unless dontCheckHeight is set.
			if(point.stepID == 0 || ( point.TwoWay_Support && isEndStepPoint(point) ) ) {
				if(point.transform.position.y<=0 && !point.dontCheckHeight && Debug.isDebugBuild)
					Debug.LogWarning("注意! 這一點Y軸 <=0 且沒有設定不檢查高度 : "+point.pointID+"-"+point.stepID);
			}
		}
		
		
		if(Debug.isDebugBuild)
			Debug.LogError("檢查結束");
	
	}// TestAllWaypoints()
	
	
	[ContextMenu("listEnemyRunAttackPoints")]
	public virtual void listEnemyRunAttackPoints(){
		if(Debug.isDebugBuild)
			Debug.LogWarning("列出目前 Scene 中所有一般敵兵可用且帶有跑攻AI的出兵點:");

		getAllPoints(true);		
		RebuildWaypointList();
		
		
		//check npc type and ai type
		NPC_TYPE[] npc_type = {
			NPC_TYPE.SHORT,
			NPC_TYPE.MIDDLE,
			NPC_TYPE.LONG,
			NPC_TYPE.GRENADE
		};
		
		// Packed indices of start points usable by a non-shield type, of those whose AI mask
		// includes RUNNING_ATTACK, and of those where it is the only AI value.
		UnityScript.Lang.Array expectList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array runAttackList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array justRunAttackList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array current_npcType ;
		int allNpcEnumSum = 0;
		for( int i=0;i<npc_type.Length;i++)  allNpcEnumSum += (int)npc_type[i];
		UnityScript.Lang.Array before_npcType = filterNpcType(allNpcEnumSum);
		
		UnityScript.Lang.Array current_aiType = null;
		
		bool jumpout=false;
		
		foreach(EnemyWayPoint point in waypoints){ 	
			jumpout = false;
			// An exception while checking one point is logged and the loop moves on to the next
			// point.
			try{
				if(point.stepID==0 || (point.TwoWay_Support && isEndStepPoint(point))){	
					if(point.flags_NpcType==0){
						if(Debug.isDebugBuild)
							Debug.LogError("Error! 這一點沒有設定可用的 NPC 種類: "+point.pointID+"-"+point.stepID);
						continue ;
					}else{
						current_npcType = filterNpcType(point.flags_NpcType);
					}
					
					//search all possible NPC type & NPC AI
					foreach(int pre_npc_type in before_npcType){
						foreach(int cur_npc_type in current_npcType){
							if((cur_npc_type&pre_npc_type)==cur_npc_type){
			
								// jumpout ends both type loops after the first matching pair, so
								// each point enters the lists at most once.
								jumpout = true;
								expectList.Add(getPointIdx(point));
								current_aiType = filterAIType(point.flags_AI_Type);
								if(current_aiType.length!=0){
									foreach(int aiType in current_aiType){
										if(aiType==(int)EnemyAI_Type.RUNNING_ATTACK){
											runAttackList.Add(getPointIdx(point));
											// One decoded AI value that is RUNNING_ATTACK means
											// the point offers no other AI.
											if(current_aiType.length==1){
												justRunAttackList.Add(getPointIdx(point));												
											}
											break;
										}
										
									}
								}else{
									if(Debug.isDebugBuild)
										Debug.LogError("Error! 此點無法解析出可用的AI種類: "+point.pointID+"-"+point.stepID);
								}
								
							} // if cur_npc_type & pre_npc_type == cur_npc_type
							
							if(jumpout)	break;
							
						} // foreach
						if(jumpout)	break;
						
					} // foreach
				} // if
			}catch(System.Exception e){
				if(Debug.isDebugBuild)
					Debug.LogError( e.Message+"##"+e.StackTrace);
			}
		} // foreach
		

		if(Debug.isDebugBuild)
				Debug.LogWarning("一般敵兵用出兵點:" + expectList);
		if(Debug.isDebugBuild)
				Debug.LogWarning("其中含有跑攻AI的出兵點:" + runAttackList);
		if(Debug.isDebugBuild)
				Debug.LogWarning("其中只有跑攻AI的出兵點:" + justRunAttackList);
		if(Debug.isDebugBuild)
			Debug.LogWarning("檢查結束");
	}
	
	
	/// <summary>
	/// FindNext returns null for a pointID with no group, so these need a group present in
	/// waypointHashtable.
	/// </summary>
	public static int FindNextID (int pointID, int stepID){		
		return FindNext(pointID,stepID).stepID;		
	}
	
	public static int FindNextID(int pointID ,  int stepID , bool reverse){
		return FindNext(pointID,stepID,reverse).stepID;
	}

	/// <summary>
	/// Group number shared by the points of one path; multiplied by 100 in packed indices.
	/// </summary>
	public int pointID;
	
	/// <summary>
	/// Must stay below 100 for packed indices to split back, and FindNext never picks a step of 99
	/// or more going forward.
	/// </summary>
	public int stepID;
	
	public string note;	
	
	/// <summary>
	/// Bit mask of accepted NPC_TYPE values, decoded by filterNpcType.
	/// </summary>
	public int flags_NpcType ;
	/// <summary>
	/// Bit mask of EnemyAI_Type values; the shield mask below is decoded against
	/// EnemyAI_Type_Shield.
	/// </summary>
	public int flags_AI_Type ;
	[HideInInspector]
	public int flags_used_AI_Type ;
	public int flags_AI_Type_Shield ;
	[HideInInspector]
	public int flags_used_AI_Type_Shield ;
	public bool Follow_Camera;	
	/// <summary>
	/// Lets a group's last step also act as a start; checkNpc clears it on step 0 unless the end
	/// point has it, and on any non-end step.
	/// </summary>
	public bool TwoWay_Support;
	/// <summary>
	/// Packed index of the paired start or end point, written on both by checkNpc.
	/// </summary>
	[HideInInspector]
	public int TwoWay_Support_matchPoint;
	public bool Exit_Point;
	
	public int flag_Dodge_Setting;
	
	public static int DODGE_SETTING_NONE = 1;
	public static int DODGE_SETTING_DODGE = 2;
	public static int DODGE_SETTING_SHIFT_DEFENCE = 3;
	public static int DODGE_SETTING_TURN_POINT;

	// ParseEnumNames' field for the AI flags, and the EnemyAI_Type flags as flags_AI_Type holds them.
	public static int FLAGS_FIELD_AI = 0;
	public static int LIFT = (int)EnemyAI_Type.LIFT;
	public static int MOVING = (int)EnemyAI_Type.MOVING;
	public static int RUNNING_ATTACK = (int)EnemyAI_Type.RUNNING_ATTACK;
			
	public float randomRange = 2; 
	public float randomRangeY = 2;
	
	public int flags_Restrict_Action;
	public int flags_enabled_StarterArea;
	public bool enabled_LAttackArea = true;
	public bool enabled_RAttackArea = true;
	public float shiftHeight;

	/// <summary>
	/// Points above ConstInstance.subLevelSelectIndex are left out of waypointHashtable and so of
	/// every lookup.
	/// </summary>
	public int enableLevel;
	public int enableWave;
	
	public GameObject destroyObject;
	public bool dontCheckHeight;
	[HideInInspector]
	public bool hasUsed;
	
	public static EnemyWayPoint FindNext (int pointID ,  int stepID ){
		return FindNext(pointID,stepID,false,false);
	}
	
	public static EnemyWayPoint FindNext(int pointID, int stepID, bool reverse){
		return FindNext(pointID, stepID, reverse, false);
	}
	
	public static EnemyWayPoint FindNext(int pointID ,  int stepID , bool reverse , bool continueFind){
		EnemyWayPoint nextPoint = null;
		
		// Sentinels: forward keeps the smallest stepID above the given one, backward the largest
		// below it.
		int nextStepID = (!reverse)?99:-1;
		
		if(waypointHashtable.Contains(pointID)){
			foreach(EnemyWayPoint point in waypointHashtable[pointID] as UnityScript.Lang.Array){
				if(	(reverse?(point.stepID < stepID && point.stepID > nextStepID) : (point.stepID > stepID && point.stepID < nextStepID)) 
				){
					nextStepID = point.stepID;					
					nextPoint = point;
				}
			}
			
			// Nothing left in that direction: with continueFind the search turns around once,
			// otherwise it wraps. With steps 0, 2, 5, forward from 2 gives 5, forward from 5 wraps
			// to 0 (or gives 2 with continueFind), backward from 0 gives 5.
			if(nextStepID == (!reverse?99:-1) ){
				if(continueFind){
					return FindNext(pointID,stepID,!reverse,false);
				}else{
					return !reverse?Find(pointID, 0):FindEnd(pointID);
				}
			}					
		}

		// Null when pointID has no group.
		return nextPoint;	
	}	
	public static EnemyWayPoint FindEnd(int pointID){
		return FindEnd(pointID, false);
	}
	
	public static EnemyWayPoint FindEnd(int pointID , bool reverse){
		
		// Going backward, a path ends at step 0.
		if(reverse){
			return Find(pointID, 0);
		}
		
		EnemyWayPoint endPoint = null;
		
		// Starts at 0, so a group holding only step 0 has no end point and returns null.
		int nextStepID = 0;
		
		if(waypointHashtable.Contains(pointID)){
			foreach(EnemyWayPoint point in waypointHashtable[pointID] as UnityScript.Lang.Array){
				if( point.stepID > nextStepID){
					nextStepID = point.stepID;
					endPoint = point;
				}
			}
		}
		
		return endPoint;
	}
	
	/// <summary>
	/// Unpacks the index, so 1203 looks up group 12, step 3.
	/// </summary>
	public static EnemyWayPoint Find (int pointIdx ){					
		return Find(getPointID(pointIdx), getStepID(pointIdx));		
	}	
	
	public static EnemyWayPoint Find (int pointID , int stepID){
		
		if(waypointHashtable.Contains(pointID)){			
			foreach(EnemyWayPoint point in waypointHashtable[pointID] as UnityScript.Lang.Array){
				// With a duplicated stepID, the point added first is returned.
				if(point.stepID==stepID)
					return point;		
			}
		}
		
		return null;
	} 
	
	public static bool isEndPoint(int pointID, int stepID){
		return isEndPoint(pointID,stepID,false);
	}
	
	public static bool isEndPoint(int pointID , int stepID, bool reverse){
		if(reverse){
			return stepID==0;
		}
		
		// Forward, a step is the end when nothing in its group is larger; an unknown group also
		// counts as an end.
		if(waypointHashtable.Contains(pointID)){
			foreach(EnemyWayPoint point in waypointHashtable[pointID] as UnityScript.Lang.Array){
				if(point.stepID > stepID)
					return false;
			}
		}
		return true;
	}
	
	public void Awake(){
	}
	
	public static void RebuildWaypointList(){
		// Passing false keeps a non-empty cached list, so a fresh scan needs getAllPoints(true)
		// first; the hashtable must be built before the NPC mapping, which reads it.
		getAllPoints(false);
		buildWaypointHashtable();
		buildNpcIDHashtable();
		showWaypointHashtable();
		showNpcIDHashtable();
		
		doRecalculateConnectedWaypoints();
	}
	
	public static void RebuildWaypointList(int NpcIdx)
	{
		getAllPoints( true );

		buildWaypointHashtable();
				
		//--- update waypoints
		waypoints = WayPointColliderDetect.getColliderWayPoints();
		Hashtable newWaypointHashtable = new Hashtable();
		foreach(EnemyWayPoint point in waypoints)
		{
			if ( point.enableLevel > 	ConstInstance.subLevelSelectIndex )
				continue;
			
			if(!newWaypointHashtable.Contains(point.pointID))
			{
				newWaypointHashtable.Add(point.pointID, waypointHashtable[point.pointID]);
			}
		}
		
		waypointHashtable = newWaypointHashtable;
		NpcIDHashtable.Clear();
		
		foreach(EnemyWayPoint point in waypoints)
		{	
			if ( !waypointHashtable.Contains( point.pointID ) )
				continue;
			
			if ( point.enableLevel > 	ConstInstance.subLevelSelectIndex )
				continue;

			// Only the given NPC slot is mapped; null makes checkNpc fetch the level data itself.
			checkNpc( null , NpcIdx , point );
		}
		
		showWaypointHashtable();
		showNpcIDHashtable();
		
		doRecalculateConnectedWaypoints();
	}
	
	/// <summary>
	/// Does the same group narrowing as RebuildWaypointList(int), replacing waypoints and
	/// waypointHashtable, and returns the number of groups left.
	/// </summary>
	public static int getCurrentAvailablePoints()
	{
		getAllPoints( true );

		buildWaypointHashtable();
				
		//--- update waypoints
		waypoints = WayPointColliderDetect.getColliderWayPoints();
		Hashtable newWaypointHashtable = new Hashtable();
		
		foreach(EnemyWayPoint point in waypoints)
		{
			if ( point.enableLevel > 	ConstInstance.subLevelSelectIndex )
				continue;
			
			if(!newWaypointHashtable.Contains(point.pointID))
			{
				newWaypointHashtable.Add(point.pointID, waypointHashtable[point.pointID]);
			}
		}
		
		waypointHashtable = newWaypointHashtable;		
		return waypointHashtable.Count;
	}
	
	
	public static void getAllPoints ( bool reset ){
		
		// Rescans when forced or when nothing is cached; the scan includes points of every level.
		if(waypoints.length==0 || reset){			
			
			EnemyWayPoint[] tmpwaypoints = (EnemyWayPoint[])FindObjectsOfType(typeof(EnemyWayPoint));			
			waypoints = new UnityScript.Lang.Array(tmpwaypoints);			
		}
	}
	
	public static void buildWaypointHashtable(){
		waypointHashtable.Clear();
		foreach(EnemyWayPoint point in waypoints){
			if ( point.enableLevel > 	ConstInstance.subLevelSelectIndex )
				continue;
			
			if(!waypointHashtable.Contains(point.pointID)){					
				waypointHashtable.Add(point.pointID, new UnityScript.Lang.Array());
			}
			
			// A repeated stepID is only logged, in debug builds; the point is still added.
			if(Debug.isDebugBuild){
				foreach(EnemyWayPoint tmp_point in waypointHashtable[point.pointID] as UnityScript.Lang.Array){
					if(tmp_point.stepID == point.stepID){
						Debug.LogError(point.name + " >> point's pointID or stepID is duplicated !");
					}
				}
			}			
						
			(waypointHashtable[point.pointID] as UnityScript.Lang.Array  ).Add(point);					
		}
	}
	
	public static void buildNpcIDHashtable()
	{
		NpcIDHashtable.Clear();
		
		int[] current_level_data = LevelData.getLevelData();
		
		foreach(EnemyWayPoint point in waypoints) 
		{	
			if ( !waypointHashtable.Contains( point.pointID ) )
				continue;
			
			if ( point.enableLevel > 	ConstInstance.subLevelSelectIndex )
				continue;

			// Tries each NPC slot the level data lists, from 0 up to its NPC type count.
			for ( int i=0;i< current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT];i++)
			{
				checkNpc( current_level_data , i , point );
			}
		}
	}
		
	/// <summary>
	/// Adds the point's packed index under NpcIdx when it is a start point and one of its NPC types
	/// fits the slot. Before that it settles two-way state: a two-way end step marks step 0 as
	/// two-way and each stores the other's packed index.
	/// </summary>
	public static void checkNpc( int[] current_level_data , int NpcIdx , EnemyWayPoint point)
	{
		if(current_level_data==null)
			current_level_data = LevelData.getLevelData();
		
		int npc_type = LevelData.getNpcPointKind(current_level_data , NpcIdx);		
		// A slot with kind 0 maps to no points.
		if(npc_type==0) return ;
		
		UnityScript.Lang.Array npc_list = filterNpcType(npc_type);
		UnityScript.Lang.Array point_npc_list = null;
		
		if(point.TwoWay_Support)
		{
			if(point.stepID!=0 && isEndStepPoint(point))
			{
				EnemyWayPoint mPoint = Find(point.pointID ,  0 );
				mPoint.TwoWay_Support = true;
				mPoint.TwoWay_Support_matchPoint = getPointIdx( point );
				
				point.TwoWay_Support_matchPoint = getPointIdx( mPoint );
			}			
			else if(  ( point.stepID == 0 &&( !FindEnd(point.pointID) || !FindEnd(point.pointID).TwoWay_Support ) ) || point.stepID!=0 )
			{
				if(Debug.isDebugBuild)
					Debug.LogError( point.name + "-> cannot set TwoWay_Support to true!!!" );
				point.TwoWay_Support = false;
			}
		}
		else if(point.stepID!=0)
		{
			// Later steps of a one-way group never spawn.
			return ;
		}
		
		point_npc_list = filterNpcType(point.flags_NpcType);			
		
		foreach(int NpcType in npc_list)
		{
			foreach(int PointNpcType in point_npc_list)
			{
				
				// The point type must lie fully inside one of the slot's types; the first match
				// adds the index once and stops.
				if( (PointNpcType&NpcType)==PointNpcType )
				{
					if(!NpcIDHashtable.Contains( NpcIdx ) )	NpcIDHashtable.Add( NpcIdx ,  new UnityScript.Lang.Array() );
					( NpcIDHashtable[ NpcIdx ] as UnityScript.Lang.Array ).Add( getPointIdx( point ) );							
		
					return;
				}
			}
		}

	}
		
	public static void showWaypointHashtable(){
		if(Debug.isDebugBuild){
			foreach(int key in waypointHashtable.Keys){
			}
		}
	}
	
	public static void showNpcIDHashtable(){
		
		if(Debug.isDebugBuild){
			foreach(int key in NpcIDHashtable.Keys){
				if(Debug.isDebugBuild){
					Debug.Log("NpcID="+key + ", value=" + NpcIDHashtable[key]);
				}
			}
		}
	}
	
	public static void doRecalculateConnectedWaypoints()
	{
		foreach(EnemyWayPoint point in waypoints) {
			point.RecalculateConnectedWaypoints();
		}
	}
	
	
	/// <summary>
	/// Packed index is pointID*100+stepID: group 12, step 3 gives 1203, and division and remainder
	/// by 100 split it back.
	/// </summary>
	public static int getPointID(int pointIdx){
		return pointIdx/100;
	}
	
	public static int getStepID(int pointIdx){
		return pointIdx%100;
	}
	
	public static int getPointIdx(EnemyWayPoint point){
		return point.pointID*100+point.stepID;
	}
	
	public static int getPointIdx(int pointID , int stepID){
		return pointID*100+stepID;
	}
	
	/// <summary>
	/// Returns each NPC_TYPE value whose bits are all set in the mask, in the order Enum.GetNames
	/// gives.
	/// </summary>
	public static UnityScript.Lang.Array filterNpcType(int NpcPointKind){
		UnityScript.Lang.Array npc_list = new UnityScript.Lang.Array();		
		
		foreach(string name in System.Enum.GetNames(typeof(NPC_TYPE)) ){
			int npctype_value = (int)System.Enum.Parse(typeof(NPC_TYPE) , name );
			if((NpcPointKind & npctype_value)==npctype_value) npc_list.Add(npctype_value) ;
		}
		
		return npc_list;
		
	}
	
	public static UnityScript.Lang.Array filterAIType( int aiType ){	
		return filterAIType(FLAGS_FIELD_AI, aiType);
	}
	
	/// <summary>
	/// npc_Type chooses the enum: 0 for EnemyAI_Type, 6 for EnemyAI_Type_Shield.
	/// </summary>
	public static UnityScript.Lang.Array filterAIType(int npc_Type ,  int aiType ){
		UnityScript.Lang.Array ai_list = new UnityScript.Lang.Array();
		
		foreach(string name in EnemyWayPoint.GetEnumNames(npc_Type) ){
			int aiType_value = EnemyWayPoint.ParseEnumNames(npc_Type , name );
			if((aiType & aiType_value)==aiType_value) ai_list.Add(aiType_value) ;
		}
		
		return ai_list;		
	}
	
	public static string[] GetEnumNames ( int npc_Type ){
		string[] types = null;
		switch(npc_Type){
			case 0:
				types = System.Enum.GetNames(typeof(EnemyAI_Type));
				break;
			case 6:
				types = System.Enum.GetNames(typeof(EnemyAI_Type_Shield));
				break;
			// Any other value leaves types null.
			default:
				
				break;
		}
		
		return types;
	}
	
	public static int ParseEnumNames(int npc_Type , string name ){
		
		int type = 0;
		switch(npc_Type){
			case 0:
				type = (int)System.Enum.Parse(typeof(EnemyAI_Type) , name );
				break;
			case 6:
				type = (int)System.Enum.Parse(typeof(EnemyAI_Type_Shield) , name );
				break;
			// Any other value parses to 0.
			default:
				
				break;
		}	

		
		return type;
	}
	
	/// <summary>
	/// Same bit decoding, over StarterArea values.
	/// </summary>
	public static UnityScript.Lang.Array filterStarterType( int enabled_StarterArea){
		UnityScript.Lang.Array starter_list = new UnityScript.Lang.Array();
		
		foreach(string name in System.Enum.GetNames(typeof(StarterArea)) ){
			int starter_value = (int)System.Enum.Parse(typeof(StarterArea) , name );
			if((enabled_StarterArea & starter_value)==starter_value) starter_list.Add(starter_value) ;
		}
		
		return starter_list;
	}
	
	
	/// <summary>
	/// Links every other point in waypoints with the same pointID, whatever its step or level, so
	/// it reflects waypoints as it stands when called.
	/// </summary>
	public virtual void RecalculateConnectedWaypoints() {
		connected = new UnityScript.Lang.Array();
		
		foreach(EnemyWayPoint point in waypoints){	
			
			if(point==this) continue;
			
			if(this.pointID==point.pointID) {
				connected.Add(point);					
			}
		}
		
		
		if(Debug.isDebugBuild){
			distance = new float[connected.length];
			for( int i=0;i<distance.Length;i++){
				
				EnemyWayPoint connectedPoint = connected[i] as EnemyWayPoint;
				distance[i] = Vector3.Distance(this.transform.position, connectedPoint.transform.position );
			}
		}
	}		
	
	public static void clear(){
		// Emptying waypoints makes the next getAllPoints(false) rescan the scene.
		waypoints.Clear();
		waypointHashtable.Clear();
		NpcIDHashtable.Clear();
	}

	/// <summary>
	/// As isEndPoint, a point whose group was filtered out by enableLevel has no step beyond it and
	/// counts as an end.
	/// </summary>
	public static bool  isEndStepPoint( EnemyWayPoint point)
	{
		
		if(!waypointHashtable.Contains(point.pointID)) return true;
		foreach(EnemyWayPoint p in waypointHashtable[ point.pointID ] as UnityScript.Lang.Array)
		{
			if(p.stepID>point.stepID) return false;			
		}
		return true;
	}


	public virtual void OnDrawGizmos () {
		Gizmos.DrawIcon(this.transform.position,"Waypoint.tif");
	}
	
	
	public virtual void OnDrawGizmosSelected () {
		// In edit mode an empty cache is rebuilt so the lines can be drawn.
		if( waypoints.length ==0 && !Application.isPlaying ) RebuildWaypointList();
		
		// 0x1000000 is bit 24; inverting it lets the line cast hit every layer except layer 24.
		int layerMask = 0x1000000;
		layerMask = ~layerMask;
		
		
		foreach(EnemyWayPoint point in connected){
			
			// Only adjacent steps are drawn: red when the line between them is blocked, otherwise
			// green toward the next step and yellow toward the previous.
			if(point.stepID!=(stepID+1) && point.stepID!=(stepID-1)) continue;
			
			if(Physics.Linecast(transform.position, point.transform.position,layerMask)){
				Gizmos.color = Color.red;
				Gizmos.DrawLine (this.transform.position, point.transform.position);
			}else{

				Gizmos.color = (point.stepID==(stepID+1))? Color.green:Color.yellow;			
				Gizmos.DrawLine (this.transform.position, point.transform.position);
			}
			
			
		}
			
			
			
	}

	
	
}
