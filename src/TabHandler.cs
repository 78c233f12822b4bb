using UnityEngine;

/// <summary>A strip of tabs, each showing its page; the tab buttons send OnClickTab.</summary>
[System.Serializable]
public class TabHandler : MonoBehaviour {

	public GameObject[] tabs;
	public GameObject[] pages;
	public Color OnFocusColor = Color.white;
	public Color OnNormalColor = Color.gray;

	private int tabIndex = 0;

	public virtual void Start() {
		showTab(tabIndex);
	}

	/// <summary>Shows the page of the index; isShowTabs false hides the tab buttons, so it stays the only page.</summary>
	public virtual void setTabIndex(int index, bool isShowTabs) {
		for(var i=0; i<tabs.Length; i++)
			NGUITools.SetActive(tabs[i], isShowTabs);
		showTab(index);
	}

	public virtual int getTabIndex() {
		return tabIndex;
	}

	public virtual void OnClickTab(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		int index = System.Array.IndexOf(tabs, gameObject);
		if(index >= 0)
			showTab(index);
	}

	public virtual void showTab(int index) {
		tabIndex = index;
		for(var i=0; i<pages.Length; i++) {
			NGUITools.SetActive(pages[i], i == index);
			UISprite tabSprite = tabs[i].GetComponentInChildren(typeof(UISprite)) as UISprite;
			if(tabSprite)
				tabSprite.color = (i == index) ? OnFocusColor : OnNormalColor;
		}
	}
}
