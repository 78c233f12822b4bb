using UnityEngine;

/// <summary>
/// A breakable scene object (a window, a crate, a bottle): destroy breaks it, putting its broken
/// pieces in its place, and removes it after the delay.
/// </summary>
[System.Serializable]
public class DestroyScript : MonoBehaviour
{
	public GameObject brokenObject;
	private bool isDestroyed;

	public virtual void destroy(float delay)
	{
		if (isDestroyed) return;
		isDestroyed = true;
		if (brokenObject)
		{
			GameObject pieces = Instantiate(brokenObject, transform.position, transform.rotation) as GameObject;
			pieces.SetActive(true);
		}
		Destroy(gameObject, delay);
	}
}
