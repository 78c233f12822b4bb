/*
 * In play mode, as soon as this object awakes, strips selected AI-type flags from every
 * EnemyWayPoint and deactivates chosen waypoints by ID. The shared waypoint list is rebuilt before
 * and after these changes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TestScript : MonoBehaviour
{
	public bool debugMode = true;
	public bool isTesting = true;
	public int[] disable_AI_Type = new int[System.Enum.GetNames(typeof(EnemyAI_Type)).Length];
	public Hashtable _waypointHashtable = new Hashtable();
	public int[] disable_Point_ID_List;
	public bool[] disable_Point_ID_List_Flag1;
	public string[] disable_Point_ID_List_Flag2;

	void Awake()
	{
		if (Application.isPlaying)
			RunTest();
	}

	public new void UpdateWaypoints()
	{
		EnemyWayPoint.RebuildWaypointList();
	}

	public new void RunTest()
	{
		if (!Application.isPlaying)
			return;
		
		if (isTesting)
		{
			EnemyWayPoint.RebuildWaypointList();
			int idx;
			
			if (disable_AI_Type.Length > 0)
			{
				foreach (EnemyWayPoint wp in EnemyWayPoint.waypoints)
				{
					for (idx = 0; idx < disable_AI_Type.Length; idx += 1)
						if ((wp.flags_AI_Type & disable_AI_Type[idx]) == disable_AI_Type[idx])
						{
							wp.flags_AI_Type -= disable_AI_Type[idx];
						}
				}
			}

			if (disable_Point_ID_List.Length > 0)
			{
				foreach (EnemyWayPoint wp in EnemyWayPoint.waypoints)
				{
					for (idx = 0; idx < disable_Point_ID_List.Length; idx += 1)
						if (disable_Point_ID_List_Flag1[idx] && wp.pointID == disable_Point_ID_List[idx])
						{
							wp.gameObject.active = false;
							break;
						}
				}
				EnemyWayPoint.RebuildWaypointList();
			}
		}
	}
}
