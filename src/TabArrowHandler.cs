using UnityEngine;

/// <summary>
/// Sits on each level tab. While the tab strip is dragged it shows the left arrow when the strip
/// can scroll back and the right arrow when tabs lie beyond the screen's right edge.
/// </summary>
[System.Serializable]
public class TabArrowHandler : MonoBehaviour {
	public UIDraggableCamera draggableCamera;
	public UISprite arrowLeft;
	public UISprite arrowRight;
	
	public virtual void OnDrag(Vector2 delta){
		updateArrow();
	}
	
	public virtual void updateArrow(){
		// The strip starts at the camera's rest position (x 0) and its tabs are this tab's
		// siblings, laid out left to right.
		float viewLeft = draggableCamera.transform.localPosition.x;
		float stripRight = 0;
		float tabWidth = (GetComponent(typeof(LevelTab)) as LevelTab).getTabWidth();
		foreach(Transform tab in transform.parent)
			stripRight = Mathf.Max(stripRight, tab.localPosition.x+tabWidth);
		arrowLeft.gameObject.SetActive(viewLeft>0);
		arrowRight.gameObject.SetActive(viewLeft+Screen.width<stripRight);
	}
}
