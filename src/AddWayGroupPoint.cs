/*
 * Tools that rework the scene's enemy waypoints, all through the EnemyWayPoint registry, which
 * each method rebuilds first. They can gather each route's points under a new group object, or
 * move points back up out of their groups. They can also switch waypoint colliders to triggers, or
 * clear chosen NPC types from the type flags on route endpoints.
 */
using UnityEngine;

[System.Serializable]
public class AddWayGroupPoint : MonoBehaviour
{
	public GameObject groupPoint;
	/// <summary>
	/// Default NPC types that erasePointAI clears from waypoints.
	/// </summary>
	public NPC_TYPE[] EraseAI_List=new NPC_TYPE[]{ NPC_TYPE.BOSS_TERMINATOR,NPC_TYPE.BOSS_GHOSTRIDER,NPC_TYPE.QUADCOPTER,NPC_TYPE.TOWER,NPC_TYPE.MOLE};

	public virtual void GenerateWayGroupPoint()
	{
		if(Debug.isDebugBuild)Debug.Log("GenerateWayGroupPoint Start");

		EnemyWayPoint.RebuildWaypointList();

		GameObject newParent = null;
		string parentName = null;
		EnemyWayPoint parentPoint = null;

		if(groupPoint)
		{
			foreach (object key in EnemyWayPoint.waypointHashtable.Keys)
			{
				// The first point of each route stands for the whole route. Only routes whose
				// points sit directly under "Fixed" or "FollowCamera" get grouped, so a route
				// already grouped is skipped.
				parentPoint = (EnemyWayPoint.waypointHashtable[key] as UnityScript.Lang.Array)[0] as EnemyWayPoint;
				
				if(parentPoint)
				{
					parentName=parentPoint.transform.parent.name;
					
					if(parentName=="Fixed" || parentName=="FollowCamera")
					{
						// 產生新群組點
						newParent = (GameObject)Instantiate(groupPoint);
						newParent.transform.parent=parentPoint.transform.parent;
						newParent.transform.position = Vector3.zero;
						
						// 重新設定原有群組
						foreach (EnemyWayPoint wayPoint in (EnemyWayPoint.waypointHashtable[key] as UnityScript.Lang.Array))
						{
							wayPoint.transform.parent=newParent.transform;
							
							// 處理產生的群組名稱
							if(wayPoint.stepID==0)
							{
								// 群組命名
								newParent.transform.name = wayPoint.note + "_" + string.Format("{0:0000}", wayPoint.pointID);
							}
						}
					}
				}
			}
		}
		if(Debug.isDebugBuild)Debug.Log("GenerateWayGroupPoint Start");
	}
	
	public virtual void unGroupPoint()
	{
		if(Debug.isDebugBuild)Debug.Log("unGroupPoint Start");

		EnemyWayPoint.RebuildWaypointList();

		string parentName = null;
		
		foreach (EnemyWayPoint waypoint in EnemyWayPoint.waypoints)
		{
			parentName=waypoint.transform.parent.name;
			
			// Points under "Fixed", "FollowCamera" or a parent whose name contains "sort" are left
			// in place. Others move up one level, and a group left with no children is deleted.
			if(parentName!="Fixed" && parentName!="FollowCamera" && !parentName.Contains("sort"))
			{
				Transform OldParent=waypoint.transform.parent;
				waypoint.transform.parent=OldParent.parent;
				
				// 刪除空群組節點
				if(OldParent.childCount==0)  DestroyImmediate(OldParent.gameObject,true);
			}
		}
		if(Debug.isDebugBuild)Debug.Log("unGroupPoint Start");
	}
	
	public virtual void setTrigger()
	{
		if(Debug.isDebugBuild)Debug.Log("setTrigger Start");

		EnemyWayPoint.RebuildWaypointList();
		
		foreach (EnemyWayPoint waypoint in EnemyWayPoint.waypoints)
		{
			if(waypoint.GetComponent<Collider>())
			{
				waypoint.GetComponent<Collider>().isTrigger=true;
			}
		}
		if(Debug.isDebugBuild)Debug.Log("setTrigger Start");
	}
	
	/// <summary>
	/// The context menu entry lets this be run from the component's inspector menu.
	/// </summary>
	[ContextMenu("erasePointAI")]
	public virtual void erasePointAI()
	{
		if(Debug.isDebugBuild)Debug.Log("erasePointAI Start");
		
		// 重建節點
		EnemyWayPoint.RebuildWaypointList();
		
		// One plus the sum of all NPC_TYPE values; for flags 1, 2 and 4 this is 8.
		int maxAIValue=1;
		foreach(string npcTypeName in System.Enum.GetNames(typeof(NPC_TYPE)))
		{
			int aiValue=(int)System.Enum.Parse(typeof(NPC_TYPE),npcTypeName);
			maxAIValue+=aiValue;
		}
		if(Debug.isDebugBuild)Debug.Log("MaxAIValue ="+maxAIValue);
		
		// 取得 AI 種類
		int validAIValue=0;
		// The erase list is summed into one mask, which filterNpcType turns into the entries
		// matched below.
		for(int i=0;i<EraseAI_List.Length;i++) validAIValue+=(int) EraseAI_List[i] ;
		UnityScript.Lang.Array validAIList=EnemyWayPoint.filterNpcType(validAIValue);
		
		UnityScript.Lang.Array pointNpcTypes=null;
		foreach(EnemyWayPoint point in EnemyWayPoint.waypoints)
		{
			// Only the first step of a route is processed, or the end step of a two-way route.
			if(point.stepID==0 || (point.TwoWay_Support && EnemyWayPoint.isEndStepPoint(point)))
			{
				if(point.flags_NpcType==0)
				{
					if(Debug.isDebugBuild) Debug.LogError("Error! 這一點沒有設定可用的 NPC 種類 : "+point.pointID+"-"+point.stepID);
				}
				else
				{
					// 是否為 step 起點，不是時 flags_NpcType 為負數
					if(point.flags_NpcType<0)
					{
						// A negative flag is shifted up by maxAIValue, e.g. -3 + 8 = 5.
						point.flags_NpcType=point.flags_NpcType+maxAIValue;
					}
				
					// 過濾點位上不可使用的類型
					pointNpcTypes=EnemyWayPoint.filterNpcType(point.flags_NpcType);
				
					foreach(int validAI in validAIList)
					{
						foreach(int npcType in pointNpcTypes)
						{
							// This matches when every bit of npcType is inside validAI, and that
							// type's value is then subtracted from the point's flags.
							if((npcType & validAI)==npcType)
							{
								if(Debug.isDebugBuild){
									Debug.Log("subEraseKind ="+validAI+">> Match (Point-Step):"+point.pointID+"-"+point.stepID);
								}
							 	// 抹掉這個AI
							 	point.flags_NpcType=point.flags_NpcType-npcType;
							}
						}
					}
					
				}
			}
		}

		if(Debug.isDebugBuild)Debug.Log("erasePointAI End");
	}

	public virtual void Main()
	{
		
	}
}
