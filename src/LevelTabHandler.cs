/*
 * Builds a horizontal row of main-level tabs, one per entry in ConstInstance.MainLevelData[0], and
 * keeps exactly one tab in focus while driving the lock tip, play button and star tweens for it.
 * Start lays the tabs out item_width apart and then focuses the saved index through OnClickTab,
 * the routine that restyles every tab and is re-run after an unlock. Unlocking runs
 * onUnlockButtonOK, then the optional confirm popup (showIAPConfirm and onIAPConfirmResult), then
 * doIAPPurchase, then updatePurchase. isPause stays set until the cancel, failure or success path
 * clears it. The selected tab is written back to ConstInstance.mainLevelSelectIndex on destroy and
 * before a level loads.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class LevelTabHandler : MonoBehaviour {
	public UIDraggableCamera viewCamera;
	public GameObject LevelTabPrefab;
	public GameObject LevelTabRoot;
	public UISprite arrowLeft;
	public UISprite arrowRight;
	public TweenRotation totalStarTweenRotation;
	public TweenScale totalStarTweenScale;
	public TweenColor totalStarTweenColor;
	public UIButton playButton;
	public GameObject levelLockTip;
	public UILabel levelLockText;
	public GameObject levelLockTipVELNENO1;
	public UILabel levelLockTextVELNENO1;
	public UILabel levelLockCostVELNENO1;
	public GameObject levelLockTipVELNENO2;
	public UILabel levelLockTextVELNENO2;
	
	public int OnFocusDepth=4;
	public int OffFocusDepth=1;
	public float OnFocusShift=4;
	
	public SubLevelHandler subLevelHandler;
	public GameLevelSelectMain gameLevelSelectMain;
	
	public float item_width=167 ;
	/// <summary>
	/// How many tabs fit across the screen; for example, 1024 / 167 = 6.13 floors to 6, so the
	/// right arrow shows only when there are more than 6 tabs.
	/// </summary>
	private int item_column;
	
	private string TabNormalSpriteName = "level_";
	private string TabFocusSpritePrefix = "f";
	
	private GameObject[] Tabs;
	private UISprite[] TabSprite;
	private UISprite[] TabLocked;
	/// <summary>
	/// Baseline y of an unfocused tab; a focused tab sits at yPos + OnFocusShift.
	/// </summary>
	private float yPos;
	/// <summary>
	/// Replaced in Start by the saved index, so the initial 1 never reaches the UI.
	/// </summary>
	private int tabIndex = 1;
	private int itemIndex;
	
	private string[] MainLevelLockSprite={
		"unlock_010",
		"unlock_010",
		"unlock_010",
		"unlock_025",
		"unlock_050",
		"unlock_080",
		"unlock_120",
		"unlock_150",
		"unlock_180",
	};
	
	/// <summary>
	/// Blocks a second unlock while one is in progress.
	/// </summary>
	private bool isPause;
	
	public IAPConfirmHandler iapConfirm;
	public int iapIdx;
	
	public UICamera uiCamera_Main;
	public UICamera uiCamera_Tab;
	public UICamera uiCamera_PopUp;
	
	// Use this for initialization
	public virtual void Start () {
		// This must be below the tab count, or Tabs[tabIndex] at the end of Start throws.
		tabIndex = ConstInstance.mainLevelSelectIndex;
		
		item_column = Mathf.FloorToInt(Screen.width/item_width);
		
		arrowRight.gameObject.SetActive(ConstInstance.MainLevelData[0].Length > item_column);
		arrowLeft.gameObject.SetActive(false);
		
		Tabs = new GameObject[ConstInstance.MainLevelData[0].Length];
		TabSprite = new UISprite[Tabs.Length];
		TabLocked = new UISprite[Tabs.Length];
		GameObject tabObject = null;
		LevelTab lvlTab = null;
		for(int i = 0; i < Tabs.Length; i++) {
			tabObject = Instantiate(LevelTabPrefab) as GameObject;
			tabObject.name = "Level_"+(i+1);
			tabObject.transform.parent = LevelTabRoot.transform;
			tabObject.transform.localPosition = Vector3.zero;
			tabObject.transform.localScale = Vector3.one;

			// Tab i sits at x = i * item_width; with the default width, tab 3 lands at 501.
			tabObject.transform.localPosition = new Vector3(i*item_width, tabObject.transform.localPosition.y, tabObject.transform.localPosition.z);

			lvlTab = tabObject.GetComponent(typeof(LevelTab)) as LevelTab;
			lvlTab.setViewCamera(viewCamera);
			lvlTab.setButtonMessageTarget(this.gameObject);
			lvlTab.addButtonMessageTarget(subLevelHandler.gameObject, "OnClickTab");
			lvlTab.setDragTarget(viewCamera, arrowLeft, arrowRight);
			// A tab is locked unless its MainLevelData flag is non-zero and the version check
			// passes for it.
			lvlTab.setTabLocked(!(ConstInstance.MainLevelData[0][i]!=0 && ConstInstance.VersionLevelCheck(i)));
			
			lvlTab.setTabIndex(i);

			Tabs[i] = tabObject;
			TabSprite[i] = lvlTab.getSprite();
			TabLocked[i] = lvlTab.getLocked();
			
			// Every tab starts unfocused; the OnClickTab call below picks the single focused one.
			setTabSprite(i, false);
		}
		
		// Read before any focus shift is applied, so this is the unshifted row height.
		yPos = Tabs[0].transform.localPosition.y;
		
		OnClickTab(Tabs[tabIndex]);
	}
	
	public virtual void OnDestroy(){
		ConstInstance.mainLevelSelectIndex = tabIndex;
	}
	
	public virtual int getTabIndex(){
		return tabIndex;
	}
	
	public virtual int getItemIndex(){
		return itemIndex;
	}

	public virtual string getLevelSpriteName(int index, bool focus){
		// The index is two-digit zero-padded; tab 3 gives "level_03" or, focused, "level_03f", and
		// tab 12 gives "level_12".
		return TabNormalSpriteName+String.Format("{0:00}", index)+(focus?TabFocusSpritePrefix:String.Empty);
	}
	
	public virtual void OnClickTab(GameObject gameObject){
		// tab focus selection
		for(int i = 0; i < Tabs.Length; i++) {
			if(gameObject==Tabs[i]){
				if(Debug.isDebugBuild) Debug.Log("LevelTabHandler OnClickTab:"+i);	
				
				getFocus(i);
				
				setTabSprite(i, true);
				
				tabIndex = i;
				LevelTab lvlTab = gameObject.GetComponent(typeof(LevelTab)) as LevelTab;
				
				if(ConstInstance.useVELNENO_IAP){
					levelLockTip.SetActive(false);
					// With VELNENO IAP, only the next lock stage in sequence shows the tip with a
					// coin cost. Any other locked tab shows the plain tip.
					levelLockTipVELNENO1.SetActive(lvlTab.getTabLocked()&&(tabIndex==ConstInstance.getCurrentLockStage()));
					levelLockTipVELNENO2.SetActive(lvlTab.getTabLocked()&&!(tabIndex==ConstInstance.getCurrentLockStage()));
				}else{
					levelLockTip.SetActive(lvlTab.getTabLocked());
				}
				// The unlock text is picked by build locale and by whether the version check
				// passes (row 0 if it does, row 1 if not), with "##1" replaced by the stars needed
				// for this tab.
				if(lvlTab.getTabLocked()){
					if(ConstInstance.useVELNENO_IAP){
						if(tabIndex==ConstInstance.getCurrentLockStage()){
							levelLockTextVELNENO1.pivot = UIWidget.Pivot.Center;
							levelLockTextVELNENO1.text = LevelData.UnlockString[(int)ConstInstance.buildLocal][ConstInstance.VersionLevelCheck(i)?0:1].Replace("##1", ""+LevelData.CampaignUnlockStars[i]);
							levelLockTextVELNENO1.pivot = UIWidget.Pivot.Right;
							
							// The coin cost shown here is the same EvaluateScore entry that
							// onUnlockButtonOK and updatePurchase charge.
							levelLockCostVELNENO1.text = ""+LevelData.EvaluateScore[tabIndex][0][8];
						}else{
							levelLockTextVELNENO2.pivot = UIWidget.Pivot.Center;
							levelLockTextVELNENO2.text = LevelData.UnlockString[(int)ConstInstance.buildLocal][ConstInstance.VersionLevelCheck(i)?0:1].Replace("##1", ""+LevelData.CampaignUnlockStars[i]);
							levelLockTextVELNENO2.pivot = UIWidget.Pivot.Right;
						}
					}else{
						levelLockText.pivot = UIWidget.Pivot.Center;
						levelLockText.text = LevelData.UnlockString[(int)ConstInstance.buildLocal][ConstInstance.VersionLevelCheck(i)?0:1].Replace("##1", ""+LevelData.CampaignUnlockStars[i]);
						levelLockText.pivot = UIWidget.Pivot.Right;
					}
				}
				playButton.isEnabled = !lvlTab.getTabLocked();
				
				// The star tweens animate only while the tab is locked; an unlocked tab snaps them
				// back to their start pose.
				totalStarTweenRotation.enabled = lvlTab.getTabLocked();
				totalStarTweenScale.enabled = lvlTab.getTabLocked();
				totalStarTweenColor.enabled = lvlTab.getTabLocked();
				
				if(!lvlTab.getTabLocked()){
					totalStarTweenRotation.ResetToBeginning();
					totalStarTweenScale.ResetToBeginning();
					totalStarTweenColor.ResetToBeginning();
				}
			}else{
				lostFocus(i);
				setTabSprite(i, false);
			}
		}
	}
	
	public virtual void onUnlockButtonOK(){
		if(isPause) return;
		
		ConstInstance.PlaySound((int)SoundIdx.Button);
		
		isPause = true;
		if(gameLevelSelectMain) gameLevelSelectMain.setPause(isPause);
		
		// Shortfall is cost minus coins held; a cost of 120 with 50 coins needs 70 and goes to an
		// IAP pack, while a cost of 80 with 100 coins gives -20 and unlocks at once.
		var coin = LevelData.EvaluateScore[tabIndex][0][8];
		var needCoin = coin-ConstInstance.getPlayerCoin();
		if(Debug.isDebugBuild) Debug.Log("onUnlockButtonOK needCoin: "+needCoin);
		
		if(needCoin>0){
			iapIdx = IAPData.instance.getNeedCoinIndex(needCoin);
			
			if(ConstInstance.showIAPCost){
				showIAPConfirm(true);
				iapConfirm.showPage(true, 1, iapIdx);
			}else{
				StartCoroutine(doIAPPurchase());
			}
		}else{
			updatePurchase();
		}
	}
	
	public virtual void showIAPConfirm(bool isShow){
		// Only the popup camera takes input while the confirm page is up. The result callback is
		// attached only while shown, so a later result cannot re-enter here.
		uiCamera_Tab.enabled = !isShow;
		uiCamera_Main.enabled = !isShow;
		uiCamera_PopUp.enabled = isShow;
		
		if(isShow)iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		else iapConfirm.onIAPConfirmResult = null;
		
		levelLockTipVELNENO1.SetActive(!isShow);
	}
	
	public virtual void onIAPConfirmResult(bool clickBuy) {
		showIAPConfirm(false);
		
		if (clickBuy) {
			StartCoroutine(doIAPPurchase());
		} else {
			isPause = false;
			if(gameLevelSelectMain) gameLevelSelectMain.setPause(isPause);
		}
	}
	
	/// <summary>
	/// Waits for the store coroutine to finish. On failure it clears the pause and returns without
	/// unlocking; on success it applies PurchaseWork and then pays the unlock from coins in
	/// updatePurchase.
	/// </summary>
	public virtual IEnumerator doIAPPurchase(){
		yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));
	
		if(Debug.isDebugBuild) Debug.Log("LevelTabHandler onUnlockButtonOK, isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
		if(IAPData.instance.isPurchaseSucceeded()){
			IAPData.instance.PurchaseWork(iapIdx);
		}else{
			isPause = false;
			if(gameLevelSelectMain) gameLevelSelectMain.setPause(isPause);
			yield break;
		}
		
		updatePurchase();
	}
	
	public virtual void updatePurchase(){
		// Deducts the tab's cost by passing its negative.
		ConstInstance.updatePlayerCoin(-LevelData.EvaluateScore[tabIndex][0][8]);
		ConstInstance.UnlockSubStage(0, tabIndex, 0);
		(Tabs[tabIndex].GetComponent(typeof(LevelTab)) as LevelTab).setTabLocked(false);
		OnClickTab(Tabs[tabIndex]);
		
		subLevelHandler.setTabItemView(false);
		
		// Persists the new coin balance and unlock state.
		ConstInstance.writeFile(true);
		
		isPause = false;
		if(gameLevelSelectMain) gameLevelSelectMain.setPause(isPause);
	}
	
	public virtual void OnClickPlay(GameObject gameObject){
		if(ConstInstance.isTeaching()) return;
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("LevelTabHandler OnClickPlay");
		
		if(canPlay()){
			AudioAmountManager.StopMusic();
			LoadLevel();
		}
	}
	
	public virtual bool canPlay(){
		return canPlay(tabIndex, subLevelHandler.getSubLevelIndex());
	}
	
	/// <summary>Whether the save has the level open (the start command asks it for a level scene it is given).</summary>
	public static bool canPlay(int tabIndex, int subLevelIndex){
		// Three gates run in order, each only if the previous one passed: the version check, the
		// main-level flag equal to exactly 1, and the sub-level's first flag equal to 1.
		var canPlay = ConstInstance.VersionLevelCheck(tabIndex);
		if(canPlay) canPlay = ConstInstance.MainLevelData[0][tabIndex]==1;
		
		if(canPlay) canPlay = ConstInstance.CampaignLevelData[tabIndex][subLevelIndex][0]==1;
		
		return canPlay;
	}
	
	public virtual void LoadLevel(){
		gameLevelSelectMain.showAD(false);
		// Both indices are stored in ConstInstance before the fade starts the scene load.
		ConstInstance.mainLevelSelectIndex = tabIndex;
		ConstInstance.subLevelSelectIndex = subLevelHandler.getSubLevelIndex();
		
		if(ConstInstance.isTeaching()) ConstInstance.useSecondaryWeapon = false;
		if(ConstInstance.isTeaching()) ConstInstance.lendTrialPack();
		
		// For the first tab, the gun-shop trial selection is seeded with the two currently
		// equipped items.
		if(tabIndex==0){
			ConstInstance.GunShopTryTabIndex = 0;
			ConstInstance.GunShopTryItemIndex[0] = ConstInstance.playerInfo.EquipmentIndex[0];
			ConstInstance.GunShopTryItemIndex[1] = ConstInstance.playerInfo.EquipmentIndex[1];
			ConstInstance.openTrainingfromStore = false;
		}
		
		if(Debug.isDebugBuild) Debug.Log("LevelTabHandler LoadLevel() main = "+ConstInstance.mainLevelSelectIndex+",sub = "+ConstInstance.subLevelSelectIndex);
		
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
	}
	
	public virtual void getFocus(int index){
		setTabDepth(index, OnFocusDepth, OnFocusShift);
	}
	public virtual void lostFocus(int index){
		setTabDepth(index, OffFocusDepth, 0);
	}
	
	/// <summary>
	/// Moves the tab to yPos + shift and draws its lock overlay one depth above its sprite; on
	/// focus, the defaults give depth 4, lock depth 5 and a lift of 4.
	/// </summary>
	public virtual void setTabDepth(int index, int depth, float shift){
		var tabPosition = Tabs[index].transform.localPosition;
		tabPosition.y = yPos+shift;
		Tabs[index].transform.localPosition = tabPosition;
		
		TabSprite[index].depth = depth;
		TabLocked[index].depth = depth+1;
	}
	
	public virtual void setTabSprite(int index, bool onFocus){
		TabSprite[index].spriteName = getLevelSpriteName(index,  onFocus);
		TabLocked[index].spriteName = onFocus?"level_locked_f":"level_locked";
	}
	
	public virtual void OnSpringFinished(SpringPosition spring) {
		if(Debug.isDebugBuild) Debug.Log("LevelTabHandler OnSpringFinished() spring.target = "+spring.target);
	}

}
