using UnityEngine;

/// <summary>
/// A bottle of the shooting range: CollisionRange tells it whether it still stands on its table
/// (a thrown grenade knocks it off).
/// </summary>
[System.Serializable]
public class JarTargetAI : MonoBehaviour
{
	public bool isExitTable;

	public virtual void setExitTable(bool _isExit)
	{
		isExitTable = _isExit;
	}
}
