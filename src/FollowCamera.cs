/*
 * Saves the object's offset from the main camera in Start, then keeps that offset while
 * ConstInstance.dynamicMode is on.
 */
using UnityEngine;

[System.Serializable]
public class FollowCamera : MonoBehaviour {

	private Vector3 relative_position;
	private Transform camera_transform;
	private Transform _transform;

	public virtual void Start ()
	{
		relative_position = Camera.main.gameObject.transform.position -this.gameObject.transform.position;
		camera_transform = Camera.main.gameObject.transform;
		_transform = this.gameObject.transform;
	}

	public virtual void Update ()
	{
		if(ConstInstance.dynamicMode)
			_transform.position = camera_transform.position - relative_position;
	}	
}
