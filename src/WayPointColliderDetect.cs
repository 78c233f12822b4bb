/*
 * Tracks which enemy waypoints are open to spawn or route through in one starter area. The tables
 * are static, so all detectors share them, and each Awake replaces them. Awake gathers waypoints
 * from enabled FollowCamera objects. Trigger enter and exit on "WayPoint" colliders then add or
 * remove waypoints that pass checkFilter, counting them by collider name. getColliderWayPoints
 * returns both sets together.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WayPointColliderDetect : MonoBehaviour {
	public StarterArea starterArea;
	
	/// <summary>
	/// Starting waypoints taken from camera-following objects, which stay in the result whatever
	/// the trigger state.
	/// </summary>
	static UnityScript.Lang.Array followPoints;
	static Hashtable detectColliders;
	static	Hashtable detectColliderCount;
    public virtual void Awake()
    {
		followPoints = new UnityScript.Lang.Array();
		
		detectColliders = new Hashtable();
		detectColliderCount = new Hashtable();
	
		if(followPoints.length == 0)
		{
			FollowCamera[] followCameras = (FollowCamera[])FindObjectsOfType(typeof(FollowCamera));
			foreach(FollowCamera fc in followCameras)
			{
				EnemyWayPoint wayPoint = fc.gameObject.GetComponent(typeof(EnemyWayPoint)) as EnemyWayPoint;
				// Keeps only first-step waypoints or two-way ones.
				if(fc.enabled)
					if(wayPoint.stepID == 0 || wayPoint.TwoWay_Support)
						followPoints.Add(wayPoint);
			}
		}
	}
	public static UnityScript.Lang.Array getColliderWayPoints()
	{
		UnityScript.Lang.Array wayPoints = new UnityScript.Lang.Array();
		for(int i=0;i<followPoints.length;i++)
			wayPoints.Add(followPoints[i]);

		// Adds every waypoint currently inside any detector, one entry per collider name.
		foreach(string key in detectColliders.Keys)
		{
			wayPoints.Add(detectColliders[key]);
		}
		return wayPoints;
	}
	private static object[][] enemyTypefilter = 
	{
		new object[]{EnemyAI_Type.MOVING,EnemyAI_Type.RUNNING_ATTACK,
            EnemyAI_Type.AWAKE,
			EnemyAI_Type_Shield.MOVING,EnemyAI_Type_Shield.AWAKE},
		new object[]{EnemyAI_Type.MOVING,EnemyAI_Type.RUNNING_ATTACK,
            				EnemyAI_Type_Shield.MOVING},
		new object[]{EnemyAI_Type.LIFT,EnemyAI_Type.MOVING,EnemyAI_Type.RUNNING_ATTACK,
			EnemyAI_Type_Shield.LIFT,EnemyAI_Type_Shield.MOVING},
		new object[]{EnemyAI_Type.MOVING,EnemyAI_Type.RUNNING_ATTACK,
            				EnemyAI_Type_Shield.MOVING},
		new object[]{EnemyAI_Type.MOVING,EnemyAI_Type.RUNNING_ATTACK,
			EnemyAI_Type_Shield.MOVING}
	};
	
	
	public virtual bool checkFilter(EnemyWayPoint enemyWayPoint,int areaIndex)
	{

		// Mid-route waypoints that don't support two-way travel never qualify.
		if(enemyWayPoint.stepID != 0 && !enemyWayPoint.TwoWay_Support)
			return false;

		UnityScript.Lang.Array starters = EnemyWayPoint.filterStarterType(enemyWayPoint.flags_enabled_StarterArea);
		
		foreach(int starter in starters)
		{
			if(areaIndex == starter)
				return true;
		}
		return false;
	}
	
	public virtual void checkCollider(Collider other,bool add)
	{
		EnemyWayPoint enemyWayPoint = other.gameObject.GetComponent(typeof(EnemyWayPoint)) as EnemyWayPoint;
		if(enemyWayPoint == null) return;
		if(checkFilter(enemyWayPoint,(int)starterArea))
		{
			if(add)
			{
				// Entries are counted by name: two enters make a count of 2, one exit leaves 1,
				// and the second exit removes the entry. Objects that share a name share one
				// entry.
				if(!detectColliders.Contains(other.name))
				{
					detectColliders.Add(other.name,enemyWayPoint);
					detectColliderCount.Add(other.name,1);
				}
				else
				{
					int count = (int)detectColliderCount[other.name];
					count ++;
					detectColliderCount[other.name]=count;
				}
			}
			else
			{
				if(detectColliders.Contains(other.name))
				{
					int count = (int)detectColliderCount[other.name];
					if(count>1)
					{
						count--;
						detectColliderCount [other.name]=count;
					}
					else
					{
						detectColliders.Remove(other.name);
						detectColliderCount.Remove(other.name);
					}
				}
			}
		}
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "WayPoint")
			checkCollider(other,true);
		else if(other.tag == "NPC")
		{
			// Only the outside-left and outside-right detectors send entering NPCs into
			// do_RUNAWAY, through the AI component on the NPC's parent.
			if(starterArea == StarterArea.Outside_Left || starterArea == StarterArea.Outside_Right)
			{
				AI_ENEMY_BASE aiBase = other.transform.parent.gameObject.GetComponent(typeof(AI_ENEMY_BASE)) as AI_ENEMY_BASE;
				if(aiBase)
				{
					aiBase.do_RUNAWAY();
					if(Debug.isDebugBuild)
						Debug.Log(Time.frameCount+"->"+other.transform.parent.name+ " OnTriggerEnter "+name);
				}
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if(other.tag == "WayPoint")
			checkCollider(other,false);
	}
}
