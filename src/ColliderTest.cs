using UnityEngine;

/// <summary>
/// Debug switch for the stage's colliders under this object: the buildings (the scenery, on the
/// Default layer) and everything else, each on or off.
/// </summary>
[System.Serializable]
public class ColliderTest : MonoBehaviour
{
	public virtual void RunTest(bool building, bool other)
	{
		foreach (Collider c in GetComponentsInChildren<Collider>(true))
			c.enabled = c.gameObject.layer == 0 ? building : other;
	}
}
