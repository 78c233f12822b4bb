/*
 * Toggles the night vision effect whenever any key is pressed.
 */
using UnityEngine;

[System.Serializable]
public class TurnOnOff : MonoBehaviour
{
	public NightVisionEffect nightVisionEffect;

	void Start()
	{
	}
	
	void Update()
	{
		if (Input.anyKeyDown)
			nightVisionEffect.enabled = !nightVisionEffect.enabled;
	}
}
