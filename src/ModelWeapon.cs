using UnityEngine;

/// <summary>
/// A gun with upgrade modules: scope, recoil pad, under-barrel launcher and large magazine. A
/// module is shown when its moduleLv entry is 1.
/// </summary>
[System.Serializable]
public class ModelWeapon : ModelWeaponBase
{
	public GameObject[] moduleObjects = new GameObject[4];
	public int[] moduleLv = new int[4];

	public virtual void init()
	{
		for (int i = 0; i < moduleObjects.Length && i < moduleLv.Length; i++)
			if (moduleObjects[i]) moduleObjects[i].SetActive(moduleLv[i] == 1);
	}
}
