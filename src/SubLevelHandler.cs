using UnityEngine;
using System;

/// <summary>
/// The sub-level tiles of the focused main level. A tab click (sent by each LevelTab) rebuilds the
/// tiles for that main level; a click on an open tile focuses it, and Play starts the focused one.
/// </summary>
[System.Serializable]
public class SubLevelHandler : MonoBehaviour {
	public GameObject SubLevelPrefab;
	public GameObject SubLevelRoot;
	public LevelTabHandler levelTabHandler;
	
	public float item_width=180;
	
	private string MapSpriteName = "map_";
	
	private GameObject[] Items = new GameObject[0];
	private int tabIndex;
	private int itemIndex;
	
	// Use this for initialization
	public virtual void Start () {
		// The level played last is restored, as LevelTabHandler restores its tab.
		tabIndex = ConstInstance.mainLevelSelectIndex;
		itemIndex = ConstInstance.subLevelSelectIndex;
		setTabItemView(true);
	}
	
	public virtual void OnDestroy(){
		// Kept with the tab LevelTabHandler keeps, so the pair restored next time is one level.
		ConstInstance.subLevelSelectIndex = itemIndex;
	}
	
	public virtual int getSubLevelIndex(){
		return itemIndex;
	}
	
	public virtual void OnClickTab(GameObject gameObject){
		LevelTab lvlTab = gameObject.GetComponent(typeof(LevelTab)) as LevelTab;
		if(lvlTab.getTabIndex()==tabIndex) return;
		tabIndex = lvlTab.getTabIndex();
		setTabItemView(false);
	}
	
	/// <summary>
	/// Builds one tile per sub-level of the focused main level. keepFocus keeps the focused
	/// sub-level; otherwise the last open sub-level (the newest) gets the focus.
	/// </summary>
	public virtual void setTabItemView(bool keepFocus){
		int[][] subLevels = ConstInstance.CampaignLevelData[tabIndex];
		if(!keepFocus){
			itemIndex = 0;
			for(int i = 0; i < subLevels.Length; i++)
				if(subLevels[i][0]==1) itemIndex = i;
		}
		
		for(int i = 0; i < Items.Length; i++) Destroy(Items[i]);
		Items = new GameObject[subLevels.Length];
		for(int i = 0; i < Items.Length; i++) {
			GameObject itemObject = Instantiate(SubLevelPrefab) as GameObject;
			itemObject.name = "SubLevel_"+(i+1);
			itemObject.transform.parent = SubLevelRoot.transform;
			itemObject.transform.localPosition = new Vector3(i*item_width, 0, 0);
			itemObject.transform.localScale = Vector3.one;
			
			SubLevel subLevel = itemObject.GetComponent(typeof(SubLevel)) as SubLevel;
			subLevel.setLevelData(tabIndex, i, MapSpriteName+String.Format("{0:00}", tabIndex), i==itemIndex);
			subLevel.setButtonMessageTarget(this.gameObject);
			Items[i] = itemObject;
		}
	}
	
	public virtual void OnClickItem(GameObject gameObject){
		SubLevel subLevel = gameObject.GetComponent(typeof(SubLevel)) as SubLevel;
		// While teaching, Play is off and the tile of the teaching level (1-1 to 1-3) starts it.
		if(ConstInstance.isTeaching()){
			if(tabIndex != 1 || subLevel.getItemIndex() != ConstInstance.teachingSubLevel) return;
			itemIndex = subLevel.getItemIndex();
			levelTabHandler.LoadLevel();
			return;
		}
		// A locked tile takes no focus.
		if(subLevel.getLocked()) return;
		itemIndex = subLevel.getItemIndex();
		for(int i = 0; i < Items.Length; i++)
			(Items[i].GetComponent(typeof(SubLevel)) as SubLevel).setFocus(i==itemIndex);
	}
}
