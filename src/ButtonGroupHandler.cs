/*
 * Keeps one tab of a group highlighted by tinting the first child UISprite of each tab, the focus
 * color for the selected tab and the normal color for the rest. tabIndex records the selection,
 * and initTab reapplies it whenever the tabs are built or rebuilt.
 */
using UnityEngine;

[System.Serializable]
public class ButtonGroupHandler : MonoBehaviour {

	public GameObject[] Tabs;
	public Color OnFocusColor = Color.white;
	public Color OnNormalColor = Color.gray;

	private UISprite[] TabSprite;
	private int tabIndex = 0;

	public virtual void Start() {
		initTab();
	}

	/// <summary>
	/// References are copied into a new array, and initTab then reselects tabIndex, which must
	/// still be below the new tab count.
	/// </summary>
	public virtual void createTab(int count, GameObject[] tabObjects) {
		Tabs = new GameObject[tabObjects.Length];
		for(var i=0; i<Tabs.Length; i++)
			Tabs[i] = tabObjects[i];
		initTab();
	}

	public virtual void initTab () {
		// With no tabs, TabSprite stays null and setTabColor does nothing.
		if(Tabs.Length != 0) {
			TabSprite = new UISprite[Tabs.Length];
			for(var i=0; i<Tabs.Length; i++)
				TabSprite[i] = Tabs[i].GetComponentInChildren(typeof(UISprite)) as UISprite;
			OnClick(Tabs[tabIndex]);
		}
	}

	public virtual int getTabIndex() {
		return tabIndex;
	}

	public virtual void setTabIndex(int index) {
		tabIndex = index;
		OnClick(Tabs[tabIndex]);
	}

	/// <summary>
	/// A GameObject that is not one of the tabs leaves tabIndex unchanged and unfocuses every tab.
	/// </summary>
	public virtual void OnClick (GameObject gameObject) {
		for(var i=0; i<Tabs.Length; i++) {
			if(gameObject == Tabs[i]) {
				getFocus(i);
				tabIndex = i;
			}
			else
				lostFocus(i);
		}
	}

	public virtual void getFocus (int index) {
		setTabColor(index, OnFocusColor);
	}
	public virtual void lostFocus (int index) {
		setTabColor(index, OnNormalColor);
	}

	public virtual void setTabColor (int index, Color color) {
		// The second check skips tabs that have no child UISprite.
		if(TabSprite != null && TabSprite[index])
			TabSprite[index].color = color;
	}

}
