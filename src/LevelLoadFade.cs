using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the screen out, loads a scene and fades it back in. It sits on the ConstInstance object, so
/// it lives across the load.
/// </summary>
[System.Serializable]
public class LevelLoadFade : MonoBehaviour
{
	public float levelFadeTime = 1.0f;
	public float menuFadeTime = 0.3f;
	/// <summary>How dark the screen is: 0 clear, 1 black.</summary>
	public float alpha = 0;
	private bool isLoading = false;

	public virtual void FadeAndLoadLevel(string levelName)
	{
		FadeAndLoadLevel(levelName, false);
	}

	/// <summary>isMenu: a menu screen, which fades quicker than a level.</summary>
	public virtual void FadeAndLoadLevel(string levelName, bool isMenu)
	{
		if (isLoading) return;
		ConstInstance.beforeSceneName = Application.loadedLevelName;
		StartCoroutine(doFadeAndLoad(levelName, isMenu ? menuFadeTime : levelFadeTime));
	}

	IEnumerator doFadeAndLoad(string levelName, float fadeTime)
	{
		isLoading = true;
		for (alpha = 0; alpha < 1; alpha += Time.unscaledDeltaTime / fadeTime)
			yield return null;
		alpha = 1;
		Application.LoadLevel(levelName);
		yield return null;
		isLoading = false;
		for (; alpha > 0; alpha -= Time.unscaledDeltaTime / fadeTime)
			yield return null;
		alpha = 0;
	}
}
