/*
 * Wraps one tab: its sprite, a lock overlay kept in step with isLocked, an index, and setters that
 * point NGUI components on the same GameObject at cameras, arrows and message targets given by the
 * caller.
 */
using UnityEngine;

public class LevelTab : MonoBehaviour {
  public UISprite tabSprite;
  public UISprite tabLocked;
  
  private int tabIndex;
  /// <summary>
  /// Starts true, but the overlay's visibility only changes once setTabLocked is called.
  /// </summary>
  private bool isLocked = true; // Hide or Show

  public void setItemSprite(string spriteName) {
    tabSprite.spriteName = spriteName;
  }

  public UISprite getSprite() {
    return tabSprite;
  }

  public UISprite getLocked() {
    return tabLocked;
  }

  public void setTabLocked(bool _locked) {
    isLocked = _locked;
    tabLocked.gameObject.SetActive(_locked);
  }

  /**
   *   Return true if hide
   *   Return false is show
   */
  public bool getTabLocked() {
    return isLocked;
  }

  public float getTabWidth() {
    return tabSprite.width;
  }

  public void setTabIndex(int index) {
    tabIndex = index;
  }

  public int getTabIndex() {
    return tabIndex;
  }

  public void setFocus(UISprite itemFocus) {

  }

  public void setViewCamera(UIDraggableCamera viewCamera) {
    // UIDragCamera, and UIButtonMessage and TabArrowHandler below, must already be on this
    // GameObject, since the fetched component is used without a null check.
    UIDragCamera tabCamera = GetComponent(typeof(UIDragCamera)) as UIDragCamera;
    tabCamera.draggableCamera = viewCamera;
  }

  public void setButtonMessageTarget(GameObject gameObject) {
    UIButtonMessage tabButton = GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
    tabButton.target = gameObject;
  }
  
  public void addButtonMessageTarget(GameObject targetGO, string functionName) {
    // Adds a new UIButtonMessage on every call, so repeated calls leave several, each sending its
    // own functionName to its own target.
    UIButtonMessage tabButton = gameObject.AddComponent(typeof(UIButtonMessage)) as UIButtonMessage;
    tabButton.target = targetGO;
    tabButton.functionName = functionName;
  }
  
  public void setDragTarget(UIDraggableCamera viewCamera, UISprite arrowLeft, UISprite arrowRight) {
    TabArrowHandler tabPanel = gameObject.GetComponent(typeof(TabArrowHandler)) as TabArrowHandler;
    tabPanel.draggableCamera = viewCamera;
    tabPanel.arrowLeft = arrowLeft;
    tabPanel.arrowRight = arrowRight;
  }

  public void OnClick() {
    
  }
}
