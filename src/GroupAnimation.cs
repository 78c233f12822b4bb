using UnityEngine;

/// <summary>
/// The clips ModelAnimation adds to the model's Animation for one group name.
/// </summary>
[System.Serializable]
public class GroupAnimation {
	public string aniName;
	public AnimationClip[] anis;
}
