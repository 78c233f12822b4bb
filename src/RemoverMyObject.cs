using UnityEngine;

/// <summary>
/// A dropped part (a grenade's pin) that removes itself after removeTime.
/// </summary>
[System.Serializable]
public class RemoverMyObject : MonoBehaviour
{
	public float removeTime = 3f;

	public virtual void Start()
	{
		Destroy(gameObject, removeTime);
	}
}
