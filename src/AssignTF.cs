/*
 * Holds an inspector-assigned array of Transforms for other components to read.
 */
using UnityEngine;

[System.Serializable]
public class AssignTF : MonoBehaviour {
	public Transform[] assignTF;
}
