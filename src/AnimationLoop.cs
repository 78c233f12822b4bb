/*
 * Sets any legacy Animation component on this object to loop.
 */
using UnityEngine;

[System.Serializable]
public class AnimationLoop : MonoBehaviour
{
	void Start()
	{
		if (GetComponent<Animation>())
			GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}
}
