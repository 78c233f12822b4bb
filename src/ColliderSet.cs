/*
 * Hands out an inspector-assigned Transform through an overridable getter.
 */
using UnityEngine;

[System.Serializable] public class ColliderSet : MonoBehaviour
{
	public Transform myScriptTF;
	
	virtual public Transform getMainTransform()
	{
		return myScriptTF;
	}
}
