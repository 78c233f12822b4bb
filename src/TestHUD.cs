using UnityEngine;

/// <summary>
/// Debug overlay of the level scene, shown when ConstInstance.showFPS is on: frames a second.
/// </summary>
[System.Serializable]
public class TestHUD : MonoBehaviour {
	public UILabel fpsText;
	public float updateInterval=0.5f;
	float passTime;
	int frames;

	public virtual void Update()
	{
		passTime+=Time.unscaledDeltaTime;
		frames++;
		if(passTime>=updateInterval) {
			if(fpsText) fpsText.text="FPS "+Mathf.RoundToInt(frames/passTime);
			passTime=0;
			frames=0;
		}
	}
}
