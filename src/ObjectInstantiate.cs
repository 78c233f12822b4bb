/*
 * Spawns a copy of obj every outTime seconds and throws it with a random push and fixed spin.
 */
using UnityEngine;
using System;

[Serializable]
public class objectInstantiate : MonoBehaviour
{
	public GameObject obj;
	public float outTime=0.5f;
	float outTimes;

	// Use this for initialization
	void Start () {
	
		outTimes = outTime + Time.realtimeSinceStartup;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Uses unscaled real time, so spawning continues when Time.timeScale is zero; at most one
		// spawn per frame.
		if(outTimes <= Time.realtimeSinceStartup){

			outTimes = outTime + Time.realtimeSinceStartup;
			GameObject clone;
			clone = Instantiate(obj);
			Rigidbody body = (Rigidbody)clone.GetComponent(typeof(Rigidbody));
			Vector3 force = new Vector3(UnityEngine.Random.Range(-100,100),UnityEngine.Random.Range(-100,100),UnityEngine.Random.Range(-100,100));
			body.AddRelativeForce (force);
			body.AddRelativeTorque (0,100,0);

		}
	
	}
}
