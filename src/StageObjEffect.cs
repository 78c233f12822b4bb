using UnityEngine;

// This script is for stageback and moveback effect which is need to avoid overlapped.
[System.Serializable]
public class StageObjEffect:MonoBehaviour { 
	public bool isEffect = false;
	/// <summary>
	/// Seconds an effect blocks new effects on the same object.
	/// </summary>
	private float timeToCheck;
	private float timeToCheckCnt = 0;
	
	public StageObjEffect () {
		timeToCheck = 1;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if(isEffect){
			timeToCheckCnt += Time.deltaTime;
			if(timeToCheckCnt > timeToCheck){
				isEffect = false;
				timeToCheckCnt = 0;
			}
		}
	}
	
	/// <summary>
	/// Restarts the one-second window, so it also extends an effect already running.
	/// </summary>
	public virtual void setEnabledEffect() {
		isEffect = true;
		timeToCheckCnt = 0;
	}
	
}
