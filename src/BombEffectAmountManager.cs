using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps at most maxAmounts explosion effects alive: adding one past the limit destroys the
/// oldest, as ShellAmountManager does for shells.
/// </summary>
public static class BombEffectAmountManager
{
	public static int maxAmounts = 5;
	static List<GameObject> objectArray = new List<GameObject>();

	public static void Add(GameObject go)
	{
		objectArray.RemoveAll(o => o == null);
		while (objectArray.Count >= maxAmounts)
		{
			Object.Destroy(objectArray[0]);
			objectArray.RemoveAt(0);
		}
		objectArray.Add(go);
	}
}
