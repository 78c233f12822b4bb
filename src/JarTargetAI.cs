using UnityEngine;

/// <summary>
/// A jar of the shooting range, on its glass (a part on the PlayerWeapon layer): a table's
/// CollisionRange (JAR_TARGET) tells it whether it still stands on the table.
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
