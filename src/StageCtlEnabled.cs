/*
 * Opens and removes stage blockers as the main camera moves, checking twice a second. Start
 * resolves the way objects, keeps only the first one active and destroys the marker objects.
 * Update then walks two parallel lists from the saved cnt and cntWay indices, and each list's
 * distance and object arrays must be the same length.
 */
using UnityEngine;

[System.Serializable]
public class StageCtlEnabled:MonoBehaviour { 
	public float[] closeDistance;
	public float[] openDistance;
	public GameObject[] closeGO;
	
	public float[] closeWayDistance;
	public float[] openWayDistance;
	public GameObject[] closeWayGO;
	
	public Transform targetTF = null;
	public int cnt = 0;
	public int cntWay = 0;
	public Transform[] rangePoint;
	public string closeWayGOName = "sorte";
	float checkTime = 0.5f; //sec
	float checkTimeCnt = 0;
	public GameObject[] needDestroyGO;
	
	public virtual void Start()
	{
		for( int ii = 0; ii < closeWayGO.Length; ii++){
			if(Debug.isDebugBuild) Debug.Log("closeWayGO name=" + GameObject.Find(closeWayGOName+string.Format("{0:00}",ii+1)));
			// A missing entry is looked up by name with a two-digit, one-based suffix; for
			// example, index 0 finds "sorte01".
			if(!closeWayGO[ii]) closeWayGO[ii] = GameObject.Find(closeWayGOName+string.Format("{0:00}",ii+1));
			if(closeWayGO[ii])	closeWayGO[ii].SetActiveRecursively((ii == 0));
		}
		
		targetTF = Camera.main.transform;
		
		// This local hides the cnt field, so the field keeps its starting value.
		int cnt = needDestroyGO.Length;
		for ( int ii = 0; ii < cnt; ii++ ) Destroy(needDestroyGO[ii]);
		
		cnt = rangePoint.Length;
		for ( int i = 0; i < cnt; i++ ) Destroy(rangePoint[i].gameObject);
	}
	
	public virtual void Update()
	{
		
		checkTimeCnt += Time.deltaTime;
		if ( checkTimeCnt < checkTime )	return;
		checkTimeCnt = 0;
		
		// Passing a close distance destroys that active object, moves cnt past it and ends the
		// scan, so at most one object goes per check. For example, closeDistance {10, 0} with
		// camera x = 5 destroys entry 0 and sets cnt to 1.
		for ( int ii = cnt; ii < closeDistance.Length; ii++ ) {
			if ( targetTF.localPosition.x < closeDistance[ii] ){
				if ( closeGO[ii] && closeGO[ii].active ){
					Destroy(closeGO[ii]);
					cnt = ii+1;
					break;
				}
			}
			// As in the way loop, an unassigned or destroyed closeGO entry is skipped.
			if ( targetTF.localPosition.x < openDistance[ii] && closeGO[ii] && !closeGO[ii].active ){
				closeGO[ii].SetActiveRecursively(true);
			}
		}
		
		for ( int ii = cntWay; ii < closeWayDistance.Length; ii++ ) {
			if ( targetTF.localPosition.x < closeWayDistance[ii] ){
				if ( closeWayGO[ii] && closeWayGO[ii].active ){
					Destroy(closeWayGO[ii]);
					cntWay = ii+1;
					break;
				}
			}
			if ( targetTF.localPosition.x < openWayDistance[ii] && closeWayGO[ii] && !closeWayGO[ii].active ){
				closeWayGO[ii].SetActiveRecursively(true);
			}
		}
	}
}
