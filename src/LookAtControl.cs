/*
 * Points the player at a dummy target placed at depth deep_z. The dummy moves inside the
 * world-space rectangle that the screen covers at the dummy's depth. A touch position is mapped
 * linearly onto that rectangle, and the player then calls LookAt on the dummy.
 */
using UnityEngine;

[System.Serializable]
public class LookAtControl : MonoBehaviour
{
	public Transform dummy;
	public Transform playerTransform;

	public float deep_z = -40;
	public float mini_y = 0.3f;

	Rect boundRect = new Rect(0,0,10,10);
	Vector3 originPosition;
	float Dummy_Z;

	public virtual void Start()
	{
		if(playerTransform)
		{
			dummy.localPosition = playerTransform.localPosition;
			dummy.position=new Vector3(dummy.position.x, dummy.position.y, deep_z);
			originPosition = dummy.localPosition;

			setDummyBound();
		}
	}

	public virtual void setDummyBound()
	{
		Vector3 tempVec = Camera.main.WorldToScreenPoint(dummy.position);
		Dummy_Z = tempVec.z;

		
		// Projects opposite screen corners at the dummy's camera depth to find the world extent.
		// The bottom is fixed at mini_y, not the screen's lower edge.
		tempVec = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,Dummy_Z));
		boundRect.x = tempVec.x;
		boundRect.y = mini_y;
		
		tempVec = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,Dummy_Z));
		boundRect.width = tempVec.x - boundRect.x;
		boundRect.height = tempVec.y - boundRect.y;
		
		if(Debug.isDebugBuild)
			Debug.Log("setDummyBound() boundRect = "+boundRect);
	}

	public virtual void updateDummyPosition(Vector2 touchPosition)
	{
		if(playerTransform)
		{
			// Mathf.Lerp clamps its fraction, so touches outside the screen stick to the
			// rectangle's edges. A centred touch maps to its midpoint. x is placed relative to the
			// starting origin, and y is placed directly in the rectangle.
			dummy.localPosition = new Vector3(originPosition.x+Mathf.Lerp(boundRect.xMin,boundRect.xMax,touchPosition.x/Screen.width),
			                             dummy.localPosition.y,
			                             dummy.localPosition.z);
			dummy.localPosition = new Vector3(dummy.localPosition.x,
			                             Mathf.Lerp(boundRect.yMin,boundRect.yMax,touchPosition.y/Screen.height),
			                             dummy.localPosition.z);
			
			playerTransform.LookAt (dummy);
		}
	}
	public virtual void setPlayerTransform(Transform _tf)
	{
		// Only the first player set positions the dummy and measures the bounds. Later calls just
		// swap the transform.
		if(playerTransform == null)
		{
			playerTransform = _tf;

			dummy.localPosition = playerTransform.localPosition;
			dummy.position=new Vector3(dummy.position.x, dummy.position.y, deep_z);

			originPosition = dummy.localPosition;
			
			setDummyBound();
		}
		else
			playerTransform = _tf;
	}
}
