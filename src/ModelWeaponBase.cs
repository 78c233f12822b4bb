using UnityEngine;

/// <summary>
/// A weapon model. Only what the gun shop preview uses so far: the model's colliders, which the
/// preview removes so the display model blocks no ray.
/// </summary>
[System.Serializable]
public class ModelWeaponBase : MonoBehaviour
{
	public Collider[] allCollider = new Collider[0];

	public virtual void delAllCollider ()
	{
		foreach (Collider c in GetComponentsInChildren<Collider> (true))
			Destroy (c);
		allCollider = new Collider[0];
	}
}
