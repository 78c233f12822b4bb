using System.Collections;
using UnityEngine;

/// <summary>
/// The gun shop's character preview: the picked character stands idle, and plays its victory
/// animation once when something is bought or equipped.
/// </summary>
[System.Serializable]
public class CharacterCtl : MonoBehaviour
{
	public Animator animator;
	public float victoryTime = 2f;
	public int characterID;

	public virtual void setCharacter (int equitmentID)
	{
		characterID = equitmentID;
		animator.Play ("idle");
	}

	public virtual IEnumerator setAnimatoriVictory ()
	{
		animator.Play ("victory");
		yield return new WaitForSeconds (victoryTime);
		animator.Play ("idle");
	}
}
