using UnityEngine;

/// <summary>
/// Debug switch for the renderers under this object: all on or all off.
/// </summary>
[System.Serializable]
public class RenderTest : MonoBehaviour
{
	public virtual void RunTest(bool enable)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			r.enabled = enable;
	}
}
