/*
 * Draws a four-arm GUITexture crosshair around a screen-pixel aim point and widens the gap between
 * the arms by a spread value that decays over time. setPosition moves the point and adds spread on
 * large jumps, and setAimStability adds spread up to a cap. Update decays the spread and redraws
 * the arms while movement is flagged. updateAimLength needs all four textures assigned.
 */
using UnityEngine;

[System.Serializable] public class AimControlPoint : MonoBehaviour
{
	[HideInInspector] public Vector2 aimPos = Vector2.zero;
	
	public int aimLength = 16;
	public int centerDistance = 4;
	
	/// <summary>
	/// Extra pixel gap between the centre gap and each arm; updateStability decays it to 0 and
	/// setAimStability caps it at stabilityMax.
	/// </summary>
	public float stability;
	public float stabilityMax = 20;
	public float stabilityRange = 4;
	public float stabilityRestorationUnit = 30;
	

	public GUITexture aimTextrueUp;
	public GUITexture aimTextrueDown;
	public GUITexture aimTextrueRight;
	public GUITexture aimTextrueLeft;	
	public int moveLimit = 20 ;
	/// <summary>
	/// Set by setPosition and cleared by Update once spread is 0, so arms are redrawn only while
	/// the aim moves or settles.
	/// </summary>
	private bool isMove = false ;
	private Vector2 beforePos ;


	virtual public void Awake()
	{
		if (aimTextrueUp == null) if(Debug.isDebugBuild)Debug.LogError (" aimTextrueUp GUITexture is Empty!");
		if (aimTextrueDown == null) if(Debug.isDebugBuild)Debug.LogError (" aimTextrueDown GUITexture is Empty!");
		if (aimTextrueRight == null) if(Debug.isDebugBuild)Debug.LogError (" aimTextrueRight GUITexture is Empty!");
		if (aimTextrueLeft == null) if(Debug.isDebugBuild)Debug.LogError (" aimTextrueLeft GUITexture is Empty!");
	}


	virtual public void Start()
	{
		updateAimLength ();
	}


	virtual public void Update()
	{
		updateStability ();
		
		if(isMove)
		{
			Rect upInset = aimTextrueUp.pixelInset;
			upInset.x = aimPos.x;
			// With defaults and stability 0, aimPos (100,100) gives up y=104, down y=80 (spanning
			// 80..96), right x=104 and left x=80.
			upInset.y = aimPos.y + centerDistance + stability;
			aimTextrueUp.pixelInset = upInset;

			Rect downInset = aimTextrueDown.pixelInset;
			downInset.x = aimPos.x		;
			downInset.y = aimPos.y - centerDistance - aimLength - stability;
			aimTextrueDown.pixelInset = downInset;

			Rect rightInset = aimTextrueRight.pixelInset;
			rightInset.x = aimPos.x + centerDistance + stability;
			rightInset.y = aimPos.y ;
			aimTextrueRight.pixelInset = rightInset;

			Rect leftInset = aimTextrueLeft.pixelInset;
			leftInset.x = aimPos.x - centerDistance - aimLength - stability;
			leftInset.y = aimPos.y;
			aimTextrueLeft.pixelInset = leftInset;

			if(stability == 0) isMove = false ;
		}

	}


	virtual public void setAimLength (int _length)
	{
		aimLength = _length;
		updateAimLength ();
	}

	
	virtual public void updateAimLength ()
	{
		Rect upInset = aimTextrueUp.pixelInset;
		upInset.height = aimLength;
		aimTextrueUp.pixelInset = upInset;
		Rect downInset = aimTextrueDown.pixelInset;
		downInset.height = aimLength;
		aimTextrueDown.pixelInset = downInset;
		Rect rightInset = aimTextrueRight.pixelInset;
		rightInset.width = aimLength;
		aimTextrueRight.pixelInset = rightInset;
		Rect leftInset = aimTextrueLeft.pixelInset;
		leftInset.width = aimLength;
		aimTextrueLeft.pixelInset = leftInset;
	}
	

	virtual public void setAimStability (float _stability)
	{
		stability += _stability;
		if(stability > stabilityMax) stability = stabilityMax ;
	}

	
	virtual public void updateStability ()
	{
		if(stability > 0) 
		{
			// At 30 per second and a 0.1 s frame, spread drops by 3, so from the cap of 20 it
			// reaches 0 in about 0.67 s.
			stability -= Time.deltaTime * stabilityRestorationUnit;
			// Update draws the markers at zero before it clears isMove.
			if(stability < 0) 
			{
				stability = 0;
			}					
		}		
	}
	

	virtual public void setPosition (Vector2 _pos)
	{
		// While beforePos is still zero, it is seeded with the current point as the anchor for
		// AddOffsetPos.
		if (beforePos == Vector2.zero) beforePos = aimPos ;
		// Moving from (100,100) to (125,100) with defaults exceeds 20 on x, so 4 is added to
		// spread.
		if(Mathf.Abs(_pos.x - aimPos.x) > moveLimit || Mathf.Abs(_pos.y - aimPos.y) > moveLimit) setAimStability(stabilityRange);

		aimPos = _pos ;
		isMove = true ;
	}


	virtual public void setOffsetPos (Vector2 _pos)
	{
		aimPos += _pos ;
		beforePos = aimPos ;
	}
	
	virtual public void AddOffsetPos(Vector2 _pos)
	{
		float offset = stabilityMax ;
		// A box of side 2*stabilityMax centred on the anchor; with 20 and anchor (100,100) it
		// spans 80 to 120 on each axis.
		Rect r = new Rect(beforePos.x- offset, beforePos.y - offset , offset + offset , offset + offset) ;
		
		// A shifted point outside the box is kept and becomes the new anchor; one inside snaps
		// back to the anchor.
		if(!r.Contains(_pos + aimPos))
		{
			aimPos += _pos ;
			beforePos = aimPos ;
		}else
		{
			aimPos =  beforePos ;
		}
	}
	
	
	virtual public void showAim (bool _show)
	{
		aimTextrueUp.enabled = _show ;
		aimTextrueDown.enabled = _show ;
		aimTextrueRight.enabled = _show ;
		aimTextrueLeft.enabled = _show ;
	}
}	
