using UnityEngine;

/// <summary>
/// A thing that blows up or goes away when shot (a stage weapon, a barrel's blast): HitDead
/// removes it. isUseITween marks one that moves along an iTween path.
/// </summary>
[System.Serializable]
public class RemoverBase : MonoBehaviour
{
	public bool isUseITween;

	public virtual void HitDead()
	{
		Destroy(gameObject);
	}
}
