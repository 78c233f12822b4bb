/*
 * Drives the weapon-upgrade tab strip and the one-key "upgrade everything" purchase in the gun
 * shop. setTabs reads each attribute's max and current level into max_level and current_level,
 * shows only the tabs that can be upgraded, centres the table and selects a tab.
 * getUpgradeTotalCost and checkOneKey turn those two arrays into the one-key price and the
 * button's state. The one-key flow goes from the popup, through an optional in-app coin purchase,
 * to updatePurchase. isPause blocks a second purchase and the back key until the flow ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Paladin.Util;

[System.Serializable]
public class UpgradeTabHandler : MonoBehaviour {
	public GameObject[] Tabs;
	public UITable uiTable;
	public int TableWidth = 624;
	public Color OnFocusColor = Color.white;
	public Color OnNormalColor = Color.gray;
	
	public int TabWidth = 0;
	
	/// <summary>
	/// Indexed by attribute: 0 damage, 1 magazine, 2 recoil, 3 reload, 4 load, 5 sniper, 6 grenade,
	/// in the order checkWeaponUpgradeValue fills them and getUpgradeCost prices them.
	/// </summary>
	public int[] max_level = new int[] {1,0,1,0,0,0,0};
	public int[] current_level = new int[] {1,0,1,0,0,0,0};
	
	
	public UpgradeInfo upgradeInfo;
	
	public UIButton upgradeOneKey;
	
	public GunShopMain gunShopMain;
	public GameObject oneKeyPopup;
	public UILabel oneKeyInfo;
	
	public UICamera uiCamera_Main;
	public UICamera uiCamera_PopUp;
	
	
	private bool isOneKeyPopup = false;
	/// <summary>
	/// ##1 and ##2 are placeholders that showOneKeyPopup replaces with oneKeyCost and saveCost.
	/// </summary>
	private string oneKeyString = "消耗[ffff00]##1[-]颗将这把武器所有性能升到顶级?\n(一键升级可以节省[00ffff]##2[-]颗钻石)";
	private int oneKeyCost = 20;
	private int saveCost = 4;
	private int upgradeCount;
	
	
	
	
	/// <summary>
	/// One array of child sprites per entry of Tabs, built in initTabs, so TabSprite[i] belongs to
	/// Tabs[i].
	/// </summary>
	private List<UISprite[]> TabSprite = new List<UISprite[]> ();
	
	private int tabIndex = -1;
	private int itemType;
	private int itemIndex;
	private int equitmentID;
	
	
	private string[] upgradeStarSprite = new string[] {"upgrade_star_0", "upgrade_star_1", "upgrade_star_2", "upgrade_star_3"};
	
	private bool isCanPlaySound = false;
	/// <summary>
	/// Set while a one-key purchase is in progress and cleared on every path that ends it: cancel,
	/// failed purchase, too few coins or success.
	/// </summary>
	private bool isPause = false;
	
	
	public IAPConfirmHandler iapConfirm;
	public int iapIdx;
	
	
	public virtual void Awake () {
		initTabs ();
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		if (isPause) {
			return;
		}
		// The back key only closes the one-key popup, and Update skips it while a purchase is
		// pending.
		if (Utility.onBack_check ()) {
			if (isOneKeyPopup) {
				showOneKeyPopup (false);
			}
		}
	}
	
	
	public virtual void checkOneKey () {
		if (ConstInstance.useVELNENO_IAP) {
			getUpgradeTotalCost ();
			// The button is enabled only when more than one upgrade step remains, as counted by
			// getUpgradeTotalCost.
			upgradeOneKey.isEnabled = upgradeCount > 1;
		} else {
			upgradeOneKey.gameObject.SetActive (false);
		}
	}
	
	
	
	
	
	public virtual void checkWeaponUpgradeValue (int type, int index, int equitmentID) {
		if (Debug.isDebugBuild) {
			Debug.Log ("UpgradeTabHandler checkWeaponUpgradeValue");
		}
		
		if (Debug.isDebugBuild) {
			Debug.Log ("type=" + type + ",index=" + index + ",equitmentID=" + equitmentID);
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("1=" + ConstInstance.getStoreItemDataDamage (type, index));
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("2=" + ConstInstance.getStoreItemDataMagazineCount (type, index));
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("3=" + ConstInstance.getStoreItemDataRecoil (type, index));
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("4=" + ConstInstance.getStoreItemDataReload (type, index));
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("5=" + ConstInstance.getStoreItemDataLoad (type, index));
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("6=" + ConstInstance.getStoreItemDataSinper (type, index));
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("7=" + ConstInstance.getStoreItemDataGrenade (type, index));
		}
		
		// Probes levels 1 to 3 until the data returns -1. If level 3 is -1, the loop breaks at i =
		// 3 and the max is 2. If no level is -1, the loop ends at i = 4 and the max is 3.
		int i = 1;
		for (i = 1; i < 4; i++) {
			if (LevelData.getWeaponDataDamage (type, equitmentID, i) == -1) {
				break;
			}
		}
		max_level [0] = i - 1;
		current_level [0] = ConstInstance.getStoreItemDataDamage (type, index);
		
		
		i = 1;
		// With the bound i < 2, only level 1 is probed, so each of these attributes gets a max of
		// 0 or 1.
		for (i = 1; i < 2; i++) {
			if (LevelData.getWeaponDataMagazineCount (type, equitmentID, i) == -1) {
				break;
			}
		}
		max_level [1] = i - 1;
		current_level [1] = ConstInstance.getStoreItemDataMagazineCount (type, index);
		
		
		i = 1;
		for (i = 1; i < 2; i++) {
			if (LevelData.getWeaponDataRecoil (type, equitmentID, i) == -1) {
				break;
			}
		}
		max_level [2] = i - 1;
		current_level [2] = ConstInstance.getStoreItemDataRecoil (type, index);
		
		
		i = 1;
		for (i = 1; i < 2; i++) {
			if (LevelData.getWeaponDataReload (type, equitmentID, i) == -1) {
				break;
			}
		}
		max_level [3] = i - 1;
		current_level [3] = ConstInstance.getStoreItemDataReload (type, index);
		
		
		
		i = 1;
		for (i = 1; i < 2; i++) {
			if (LevelData.getWeaponDataLoad (type, equitmentID, i) == -1) {
				break;
			}
		}
		max_level [4] = i - 1;
		current_level [4] = ConstInstance.getStoreItemDataLoad (type, index);
		
		// Sniper is upgradable (max 1) only when the weapon data returns 0, while grenade below
		// needs a value above 0.
		max_level [5] = ((LevelData.getWeaponDataSinper (type, equitmentID) != 0) ? 0 : 1);
		current_level [5] = ConstInstance.getStoreItemDataSinper (type, index);
		
		max_level [6] = ((LevelData.getWeaponDataGrenade (type, equitmentID) <= 0) ? 0 : 1);
		current_level [6] = ConstInstance.getStoreItemDataGrenade (type, index);
		
	}
	
	public virtual void setTabs (int type, int index, int _equitmentID, bool init) {
		itemType = type;
		itemIndex = index;
		equitmentID = _equitmentID;
		
		checkWeaponUpgradeValue (itemType, itemIndex, equitmentID);
		
		// Only an init call recomputes which tabs are visible and resets the selection to the
		// first upgradable tab. Other calls keep the current tabIndex.
		if (init) {
			tabIndex = -1;
			int shownTabs = 0;
			// Needs Tabs to have at least as many entries as max_level (seven).
			for (int j = 0; j < max_level.Length; j++) {
				Tabs [j].SetActive (max_level [j] > 0);
				if (tabIndex == -1 && max_level [j] > 0) {
					tabIndex = j;
				}
				if (max_level [j] > 0) {
					shownTabs ++;
				}
			}
			Vector3 tablePosition = uiTable.transform.localPosition;
			// Centres the visible tabs. For example, TabWidth 100, three shown tabs and padding.x
			// 4 give -(300 + 24) / 2 = -162.
			tablePosition.x = -((TabWidth * shownTabs + shownTabs * 2 * uiTable.padding.x) / 2);
			uiTable.transform.localPosition = tablePosition;
			uiTable.repositionNow = true;
		}
		
		// Muting the sound makes the programmatic click silent. The sound is switched back on so
		// that real clicks play it.
		isCanPlaySound = false;
		// tabIndex must already be a valid index here, set either by the init pass above or by an
		// earlier call.
		OnClick (Tabs [tabIndex]);
		
		upgradeInfo.OnClickItem (Tabs [tabIndex]);
		
		isCanPlaySound = true;
		
		checkOneKey ();
	}
	
	public virtual void initTabs () {
		if (Tabs.Length != 0) {
			for (int i = 0; i < Tabs.Length; i++) {
				// Requires Tabs to be non-empty, because the width pass below reads TabSprite[0].
				TabSprite.Add (Tabs [i].GetComponentsInChildren<UISprite> ());
			}
		}
		foreach (UISprite s in TabSprite [0]) {
			// TabWidth becomes the widest sprite in the first tab, and setTabs uses it for every
			// tab.
			TabWidth = Mathf.Max (TabWidth, s.width);
		}
	}
	
	public virtual void updateTab () {
		OnClick (Tabs [tabIndex]);
	}
	
	public virtual int getTabIndex () {
		return tabIndex;
	}
	
	public virtual int getItemIndex () {
		return itemIndex;
	}
	
	public virtual void OnClick (GameObject gameObject) {
		if (isCanPlaySound) {
			ConstInstance.PlaySound ((int)SoundIdx.Button);
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("UpgradeTabHandler OnClick");
		}
		
		// Inactive tabs are left untouched. If the clicked object is not an active tab, tabIndex
		// does not change.
		for (int i = 0; i < Tabs.Length; i++) {
			if (Tabs [i].activeInHierarchy) {
				if (gameObject == Tabs [i]) {
					setTabSprite (i, true);
					tabIndex = i;
				} else {
					setTabSprite (i, false);
				}
			}
		}
	}
	
	public virtual void setTabSprite (int index, bool onFocus) {
		foreach (UISprite s in TabSprite [index]) {
			s.color = (!onFocus) ? OnNormalColor : OnFocusColor;
			if (s.name == "upgrade_star") {
				// The star is hidden at level 0. current_level must be between 0 and 3 to index
				// upgradeStarSprite.
				s.gameObject.SetActive (!(current_level [index] == 0));
				s.spriteName = upgradeStarSprite [current_level [index]];
			}
		}
	}
	
	
	
	public virtual void onButtonOneKey () {
		ConstInstance.PlaySound ((int)SoundIdx.Button);
		showOneKeyPopup (true);
	}
	public virtual void onOneKeyButtonOK () {
		if (isPause) {
			return;
		}
		ConstInstance.PlaySound ((int)SoundIdx.Button);
		
		isPause = true;
		
		// Positive when the player lacks coins. For example, cost 20 with 15 coins gives 5, and
		// IAPData picks a purchase index for that amount.
		int needCoin = oneKeyCost - ConstInstance.getPlayerCoin ();
		
		if (Debug.isDebugBuild) {
			Debug.Log ("onOneKeyButtonOK needCoin: " + needCoin);
		}
		
		if (needCoin > 0) {
			iapIdx = IAPData.instance.getNeedCoinIndex (needCoin);
			if (ConstInstance.showIAPCost) {
				showIAPConfirm (true);
				iapConfirm.showPage (true, 1, iapIdx);
			} else {
				StartCoroutine (doIAPPurchase ());
			}
			
		} else {
			updatePurchase ();
		}
	}
	
	public virtual void showIAPConfirm (bool isShow) {
		if (isShow) {
            iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		} else {
			iapConfirm.onIAPConfirmResult = null;
		}
		// The one-key popup is hidden while the confirm page is up and shown again when it closes.
		NGUITools.SetActive (oneKeyPopup, !isShow);
	}
	
	public virtual void onIAPConfirmResult (bool clickBuy) {
		showIAPConfirm (false);
		if (clickBuy) {
			StartCoroutine (doIAPPurchase ());
		} else {
			isPause = false;
		}
	}
	
	
	public virtual IEnumerator doIAPPurchase () {
		yield return StartCoroutine (IAPData.instance.doItemPurchase (iapIdx));
		
		if (Debug.isDebugBuild) {
			Debug.Log ("UpgradeTabHandler onOneKeyButtonOK, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded ());
		}
		
		// A failed purchase ends the flow and clears isPause without spending anything.
		if (IAPData.instance.isPurchaseSucceeded ()) {
			IAPData.instance.PurchaseWork (iapIdx);
		} else {
			isPause = false;
			yield break;
		}
		
		// Even after a successful purchase, the coin balance may still be below the cost. In that
		// case only the coin display is refreshed.
		if (ConstInstance.getPlayerCoin () < oneKeyCost) {
			upgradeInfo.updateCoin ();
			isPause = false;
			yield break;
		}
		updatePurchase ();
	}
	
	public virtual void updatePurchase () {
		// Deducts coins, maxes the item, then re-reads the levels so that the tab stars, info
		// panel and one-key price reflect the new state before saving.
		ConstInstance.updatePlayerCoin (-oneKeyCost);
		
		ConstInstance.upgradeItemtoMax (itemType, itemIndex);
		
		checkWeaponUpgradeValue (itemType, itemIndex, equitmentID);
		
		isCanPlaySound = false;
		OnClick (Tabs [tabIndex]);
		
		upgradeInfo.updateCoin ();
		upgradeInfo.OnClickItem (Tabs [tabIndex]);
		
		isCanPlaySound = true;
		
		ConstInstance.writeFile (true);
		
		showOneKeyPopup (false);
		
		checkOneKey ();
		
		isPause = false;
	}
	
	
	public virtual void onOneKeyButtonCancel () {
		ConstInstance.PlaySound ((int)SoundIdx.Button);
		
		showOneKeyPopup (false);
	}
	
	public virtual void showOneKeyPopup (bool isShow) {
		
		
		isOneKeyPopup = isShow;
		
		NGUITools.SetActive (oneKeyPopup, isShow);
		// Swaps the cameras so that input reaches only the popup while it is open.
		uiCamera_Main.enabled = !isShow;
		uiCamera_PopUp.enabled = isShow;
		
		if (gunShopMain) {
			gunShopMain.setPause (isShow);
		}
		if (isShow) {
			// The price is recomputed each time the popup opens, so the text matches the weapon's
			// current levels.
			getUpgradeTotalCost ();
			
			oneKeyInfo.text = oneKeyString.Replace ("##1", "" + oneKeyCost);
			oneKeyInfo.text = oneKeyInfo.text.Replace ("##2", "" + saveCost);
		}
	}
	
	
	public virtual void getUpgradeTotalCost () {
		
		
		int totalCost = 0;
		upgradeCount = 0;
		for (int j = 0; j < max_level.Length; j++) {
			if (current_level [j] < max_level [j]) {
				if (Debug.isDebugBuild) {
					Debug.Log ("max_level:" + max_level [j] + ",current_level:" + current_level [j]);
				}
				// Adds the cost of every remaining step from the current level up to max - 1, and
				// counts each step in upgradeCount.
				for (int i = current_level [j]; i < max_level [j]; i++) {
					totalCost += getUpgradeCost (j, i);
					upgradeCount++;
					if (Debug.isDebugBuild) {
						Debug.Log ("totalCost:" + totalCost);
					}
				}
			}
		}
		if (Debug.isDebugBuild) {
			Debug.Log ("upgradeCount:" + upgradeCount);
		}
		// The one-key price is 80% of the total, truncated. For example, a total of 23 gives 18
		// and saves 5, and a total of 25 gives 20 and saves 5.
		oneKeyCost = (int)(totalCost * 0.8f);
		saveCost = totalCost - oneKeyCost;
	}
	
	public virtual int getUpgradeCost (int upgrateType, int upgrade_level) {
		if (Debug.isDebugBuild) {
			Debug.Log (upgrateType + ":" + upgrade_level);
		}
		
		switch (upgrateType) {
			case 0:
				// Damage has one cost column per level, found by offsetting from the level-1
				// column. The other attributes have a single level, so each uses one fixed column.
				// int.Parse throws if the data cell is not numeric.
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_DAMAGE1_COST + upgrade_level]);
				
			case 1:
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_CLIP1_COST]);
				
			case 2:
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_STABLE1_COST]);
				
			case 3:
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_RELOAD1_COST]);
				
			case 4:
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_FIRERATE1_COST]);
				
			case 5:
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_SNIPER_COST]);
				
			case 6:
				return int.Parse (LevelData.ItemFullData [itemType] [equitmentID] [LevelData.ATTRIBUTE_GRENADE_COST]);
		}
		// Any attribute index outside 0 to 6 costs 0.
		return 0;
	}
	
}
