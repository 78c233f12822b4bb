using UnityEngine;

/// <summary>
/// A gun model with its add-on modules: scope, muffler, grenade launcher, magazine (the order
/// WeaponCtl keeps). moduleLv[i] 1 shows module i, 0 hides it; init applies it.
/// </summary>
[System.Serializable]
public class ModelWeapon : ModelWeaponBase
{
	public int[] moduleLv = new int[4];
	public GameObject[] moduleObjects = new GameObject[4];

	public virtual void init ()
	{
		for (int i = 0; i < moduleObjects.Length && i < moduleLv.Length; i++)
			if (moduleObjects [i])
				moduleObjects [i].SetActive (moduleLv [i] == 1);
	}
}
