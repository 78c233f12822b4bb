/*
 * Destroys its own GameObject once its Animation has stopped and at least waitTimeToDestroy
 * real-time seconds have passed since Awake.
 */
using UnityEngine;

[System.Serializable]
public class AnimationCloseDelMySelf : MonoBehaviour {
	public float waitTimeToDestroy = 1.0f;
	public float timecnt = 0.0f;
	
	public virtual void Awake() {
		timecnt = Time.realtimeSinceStartup + waitTimeToDestroy;
	}

	public virtual void Update () {
		if( GetComponent<Animation>().isPlaying == false && timecnt <= Time.realtimeSinceStartup ){
			Destroy( gameObject );
		}
	}
}
