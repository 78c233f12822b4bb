/*
 * Runs an in-app store screen. It builds one tab per product object, shows the price and owned
 * state of the selected tab, and runs store purchases, coin-for-cash trades behind a confirmation
 * popup, purchase restore, a rewarded-ad coin button and banner ads. Start builds the tabs and
 * selects a default. Tab clicks go through OnButtonChoose. Buy clicks go either to the popup or to
 * OnButtonBuy, then to the doIAPPurchase coroutine, and end in SetPurchaseWork. Every step reads
 * the shared buttonIndex, which indexes productObject, IAPStoreItemData and iapIndexList alike.
 * Update polls the restore state machine each frame and handles the back key.
 * ConstInstance.useVELNENO_IAP selects which of the two table layouts applies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Paladin.Util;

[Serializable]
public class ProductMain : MonoBehaviour {
	public ButtonGroupHandler buttonGroupHandler;
	public UICamera uiCamera_Main;
	public UICamera uiCamera_PopUp;
	public UITable uiTable;
	public UIButton backButton;
	public UIButton buyButton;
	public UIButton restoreButton;
	public string backlevelName;
	public GameObject loadingIcon;
	float waitToContinue = 60F;
	/// <summary>
	/// Zeroed when a purchase or trade starts and when the popup closes, and set to 0.1 when the
	/// popup opens.
	/// </summary>
	float waitToContinueCnt;
	/// <summary>
	/// One object per tab, in the same order as the rows of IAPStoreItemData and iapIndexList. Null
	/// entries are skipped when Start builds productScript.
	/// </summary>
	public GameObject[] productObject;
	/// <summary>
	/// Filled in Start with the ProductData component of each productObject at the same index, so
	/// tab lookups such as productScript[buttonIndex] depend on Start having run.
	/// </summary>
	ProductData[] productScript;
	public UILabel cashText;
	public UILabel coinText;
	int currentCash;
	int currentCoin;
	/// <summary>
	/// Holds the item code of the most recent purchase started by doIAPPurchase.
	/// </summary>
	int savePurchaseIdx;
	bool isTimeUp = true;
	/// <summary>
	/// Index of the selected tab. Start overwrites the inspector value. OnButtonChoose compares the
	/// old value with the new click before storing it, which is how a double click is detected.
	/// </summary>
	public int buttonIndex = 7;
	/// <summary>
	/// Joined with column 0 of IAPStoreItemData to give each tab its icon sprite; for example, row
	/// 3 gives "iap_icon_03".
	/// </summary>
	string IAPStoreItemSpritePrefix = "iap_icon_";
	/// <summary>
	/// Each row matches the tab with the same index in productObject and iapIndexList. Column 0 is
	/// the icon suffix and column 1 the info sprite suffix. Rows 5 and 6 of the non-VELNENO table
	/// add a coin cost in column 2 and a cash amount in column 3. Both are parsed with
	/// AllowThousands, so "100,000" reads as 100000.
	/// </summary>
	string[][] IAPStoreItemData = !ConstInstance.useVELNENO_IAP ? new string[][]{ new string[]{"00", "00"}, new string[]{"01", "01"}, new string[]{"02", "02"}, new string[]{"03", "03"}, new string[]{"04", "04"}, new string[]{"05", "05" + (!ConstInstance.useAwardOfferWall ? "" : "_2"), (!ConstInstance.useAwardOfferWall ? "100" : "5"), (!ConstInstance.useAwardOfferWall ? "100,000" : "5,000")}, new string[]{"06", "06" + (!ConstInstance.useAwardOfferWall ? "" : "_2"), (!ConstInstance.useAwardOfferWall ? "500" : "25"), (!ConstInstance.useAwardOfferWall ? "600,000" : "30,000")}, new string[]{"07", "07"}, new string[]{"08", "08"}, new string[]{"09", "09"} }
															: new string[][]{ new string[]{"01", "01"}, new string[]{"02", "02"}, new string[]{"03", "03"}, new string[]{"04", "04"}, new string[]{"05", "05"}, new string[]{"06", "06"}, new string[]{"07", "07"}, new string[]{"08", "08"}, new string[]{"-1", "-1"}, new string[]{"-1", "-1"} };
	/// <summary>
	/// Item codes per tab. A value of -1 means the tab is not a store purchase. In the non-VELNENO
	/// table, tabs 5 and 6 are coin-for-cash trades handled in OnButtonBuy.
	/// </summary>
	[NonSerialized]
	private static int[] iapIndexList = !ConstInstance.useVELNENO_IAP ? new int[]{IAPData.Item_Idx_RemoveAds, IAPData.Item_Idx_Gold1, IAPData.Item_Idx_Gold2, IAPData.Item_Idx_Gold3, IAPData.Item_Idx_Gold4, -1, -1, IAPData.Item_Idx_VIP, IAPData.Item_Idx_FreeAmmo, IAPData.Item_Idx_UnlockAllStages}
															: new int[]{IAPData.Item_Idx_Gold1, IAPData.Item_Idx_Gold2, IAPData.Item_Idx_Gold3, IAPData.Item_Idx_Gold4, IAPData.Item_VELNENO_Coin1, IAPData.Item_VELNENO_Coin2, IAPData.Item_VELNENO_FirstBuy, IAPData.Item_Idx_FreeAmmo, -1, -1};
	#region iap panel widget
	public UISprite ItemMessage;
	public UISprite ItemPriceSprite;
	public UILabel ItemPriceText;
	public UILabel ItemPriceTextArial;
	public UISprite ItemStatus;
	/// <summary>
	/// Joined with column 1 of IAPStoreItemData to choose the info sprite shown for the selected
	/// tab.
	/// </summary>
	string item_icon = "iap_icon_";
	string item_info = "iap_info_";
	#endregion
	/// <summary>
	/// adViewer holds the banner viewer and adViewer2 the offer-wall viewer. Only ADInit creates
	/// either one.
	/// </summary>
	object adViewer;
	object adViewer2;
	
	#region cash coin Purchase Confirm Panel widget
	public GameObject purchaseConfirmPage;
	public GameObject purchaseConfirmPageBackBtn;
	public UILabel gui_purchaseConfirm_Coin;
	public UILabel gui_purchaseConfirm_Cash;
	public UISprite gui_purchaseConfirm_bg;
	/// <summary>
	/// True while the coin-for-cash popup is open. Update and OnButtonBack then close the popup
	/// instead of leaving the scene.
	/// </summary>
	bool isPurchaseConfirm ;
	#endregion
	
	#region Back Key Control
	/// <summary>
	/// Tracks one touch while the popup is open. A touch that begins outside dragSection and then
	/// ends or is canceled closes the popup.
	/// </summary>
	bool isDraging;
	int lastFingerId = -1;
	Rect dragSection;
	#endregion
	
	#region Restore Control
	/// <summary>
	/// While waitRestore is true, Update advances doAndroid_IAB_Restore each frame in place of
	/// back-key handling. restoreStatus is the current step, from 0 to 2.
	/// </summary>
	private bool waitRestore;
	private int restoreStatus;
	#endregion
	public UILabel text_phone;
	
	#region  check double click
	/// <summary>
	/// isDoubleClick is set when the current tab is chosen again. checkDoubleClick turns on only at
	/// the end of Start.
	/// </summary>
	bool isDoubleClick;
	bool checkDoubleClick;
	#endregion

	#region unityads
	public UnityAdsHandler unityAdsHandler;
	public UIButton freeCoinButtion;
	#endregion

	/// <summary>
	/// Sets the back target to the part of beforeSceneName before the first underscore; for
	/// example, "GameLevelSelect_2" becomes "GameLevelSelect". It also hides the popup and sets up
	/// the rewarded-ad button.
	/// </summary>
	public void Awake () {
		if(Debug.isDebugBuild) Debug.Log("ConstInstance.beforeSceneName : " + ConstInstance.beforeSceneName);
		if(ConstInstance.beforeSceneName!=string.Empty) {
			string[] level = ConstInstance.beforeSceneName.Split(new char[]{'_'});
			if(level.Length>0)
				backlevelName = level[0];
			else
				backlevelName = ConstInstance.beforeSceneName;
		} else if(Debug.isDebugBuild) Debug.LogError("beforeSceneName is Empty!");
		if(Debug.isDebugBuild) Debug.Log("backlevelName : " + backlevelName);
		NGUITools.SetActive(this.purchaseConfirmPage, false);
		NGUITools.SetActive(this.purchaseConfirmPageBackBtn, false);
		#region unityads
		// The free-coin button shows only when Unity Ads is on. The handler receives the count of
		// remaining free-coin views and two label strings.
		freeCoinButtion.gameObject.SetActive(ConstInstance.showUnityAds);
		if(ConstInstance.showUnityAds) {
			unityAdsHandler.enabled = true;
			unityAdsHandler.init(ConstInstance.UnityAdsID);
			unityAdsHandler.enableAds(ConstInstance.getFreeCoinCount, new string[]{LevelData.getString(3),LevelData.getString(4)});
		}
		#endregion
	}
	/// <summary>
	/// The order matters. productScript must be filled before any setBuyIcon call or tab lookup,
	/// and checkDoubleClick is turned on only after the initial selection, so that selection never
	/// counts as a double click.
	/// </summary>
	public void Start () {
		buyButton.isEnabled = true;
		ADInit();
		updateCash();
		updateCoin();
		
		productScript = new ProductData[productObject.Length];
		// Caches each tab's ProductData and sets its icon sprite from IAPStoreItemData column 0.
		for(int i=0 ; i<productObject.Length ; i++) if(productObject[i]) {
			productScript[i] = productObject[i].GetComponent<ProductData>();
			if(iapIndexList[i]!=0)
			productScript[i].itemTexture.spriteName = IAPStoreItemSpritePrefix+IAPStoreItemData[i][0];
		}
		// Marks as owned the tabs whose item is already recorded as bought or whose matching
		// player flag is set. Tab numbers here are tab indexes, not item codes.
		if(ConstInstance.useVELNENO_IAP) {
			#region VELNENO's IAP
			if(IAPData.instance.getItemStatus(IAPData.Item_VELNENO_FirstBuy)) setBuyIcon(6);
			if(IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeAmmo) || ConstInstance.playerInfo.freeBullet) setBuyIcon(7);
			#endregion
		} else {
			if(IAPData.instance.hasBuyIap()) setBuyIcon(0);
			if(IAPData.instance.getItemStatus(IAPData.Item_Idx_UnlockAllStages) || ConstInstance.GetIsPassAllStages()) setBuyIcon(9);
			if(IAPData.instance.getItemStatus(IAPData.Item_Idx_FreeAmmo) || ConstInstance.playerInfo.freeBullet) setBuyIcon(8);
			if(IAPData.instance.getItemStatus(IAPData.Item_Idx_VIP) || ConstInstance.playerInfo.vipPack) setBuyIcon(7);
		}
		// With the offer wall on, only tabs whose code is -1 stay visible; in non-VELNENO builds
		// those are tabs 5 and 6. Otherwise, in VELNENO builds, only tabs with a store code stay
		// visible.
		if(ConstInstance.useAwardOfferWall || ConstInstance.useVELNENO_IAP) {
			for(int i=0 ; i<productObject.Length ; i++) if(productObject[i]) 
				productObject[i].SetActive( !ConstInstance.useAwardOfferWall?iapIndexList[i]!=-1:iapIndexList[i]==-1);
			// Saves and restores the table's world position so that Reposition only rearranges the
			// rows and does not move the table.
			Vector3 tablePosition = uiTable.transform.position;
			uiTable.Reposition();
			uiTable.transform.position = tablePosition;
		}
		// Shows the restore button only in the listed store builds.
		restoreButton.gameObject.SetActive( ConstInstance.useAndroidIAB || ConstInstance.useAmazonIAP || ConstInstance.useTStoreIAP || ConstInstance.useLGIAP || ConstInstance.useKTIAP);
		// If item prices have not been set up yet, the restore state machine starts on the first
		// Update. Every exit from that machine sets initIAPItemPrice, so later visits skip it.
		if(!ConstInstance.initIAPItemPrice)
		if(ConstInstance.useAndroidIAB || ConstInstance.useAmazonIAP || ConstInstance.useTStoreIAP || ConstInstance.useLGIAP || ConstInstance.useKTIAP) {
			waitRestore = true;
			restoreStatus = 0;
		}
		if(text_phone) text_phone.gameObject.SetActive(ConstInstance.useVELNENO_UnionIAP);
		// When the store opens on the free-ammo tab, the back button leads to GameLevelSelect
		// whatever scene came before.
		if(ConstInstance.iapDefaultIdx==(!ConstInstance.useVELNENO_IAP?(int)IAPStoreItemIndex.FREE_AMMO:(int)IAPStoreItemIndex_VELNENO.FREE_AMMO)) {
			ConstInstance.beforeSceneName = "GameLevelSelect";
			backlevelName = ConstInstance.beforeSceneName;
		}
		#region create  tab
		buttonGroupHandler.createTab(productObject.Length, productObject);
		// If the default tab is already owned, the selection moves to a coin pack tab so that a
		// buyable item is shown.
		if(productScript[ConstInstance.iapDefaultIdx].isHave)
			buttonIndex = !ConstInstance.useVELNENO_IAP?(int)IAPStoreItemIndex.COIN_PACK3:(int)IAPStoreItemIndex_VELNENO.COIN_PACK4;
		else
			buttonIndex = ConstInstance.iapDefaultIdx;
		buttonGroupHandler.setTabIndex(buttonIndex);
		// Highlights the tab and fills the price panel. checkDoubleClick is still false at this
		// point.
		productScript[buttonIndex].OnClick(false);
		OnButtonChoose(buttonIndex);
		#endregion
		checkDoubleClick = true;
		showAD(true);
	}
	/// <summary>
	/// Creates at most one banner viewer in adViewer, chosen by the first flag that is set. The
	/// Umeng branch can also create a FenriRel offer wall in adViewer2, and the offer-wall-only
	/// branches fill adViewer2 alone.
	/// </summary>
	public void ADInit () {
		if(adViewer==null)
		if(ConstInstance.useAdMob)
			adViewer = new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal, false);
		else if(ConstInstance.useAdwo)
			adViewer = new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal, false);
		else if(ConstInstance.useUmeng) {
			adViewer = new UmengViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal, false);
			if(ConstInstance.useFenriRelOfferWall) adViewer2 = new FenriRelViewer();
		} else if(ConstInstance.useFenriRelOfferBanner)
			adViewer = new FenriRelViewer();
		else if(!ConstInstance.useFenriRelOfferBanner && ConstInstance.useFenriRelOfferWall)
			adViewer2 = new FenriRelViewer();
		else if(ConstInstance.useYijifenOfferWall)
			adViewer2 = YijifenViewer.Instance;
		else if(ConstInstance.useTNKOfferWall)
			adViewer2 = TNKViewer.Instance;
	}

	#region unityads
	/// <summary>
	/// Only a finished view pays out. The reward is added to the coins and saved, the remaining
	/// free-coin count is decremented, and the ad button is refreshed with null labels.
	/// </summary>
	public void onShowResultEvent (UnityEngine.Advertisements.ShowResult result) {
		if(result == UnityEngine.Advertisements.ShowResult.Finished) {
			ConstInstance.PlaySound((int)SoundIdx.Button);
			ConstInstance.updatePlayerCoin(unityAdsHandler.getRewardValue());
			ConstInstance.writeFile(true);
			updateCoin();
			ConstInstance.getFreeCoinCount--;
			unityAdsHandler.enableAds(ConstInstance.getFreeCoinCount, null);
		}
	}
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static event from calling this
	/// component while it is disabled.
	/// </summary>
	public void OnEnable () {
		if(ConstInstance.showUnityAds) UnityAdsHandler.onShowResultEvent += onShowResultEvent;
	}
	public void OnDisable () {
		if(ConstInstance.showUnityAds) UnityAdsHandler.onShowResultEvent -= onShowResultEvent;
	}
	#endregion

	/// <summary>
	/// Checks the flags in the same order as ADInit, so each cast matches the viewer type created
	/// there.
	/// </summary>
	public void showAD(bool isShow) {
		if(adViewer!=null) {
			if(ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useFenriRelOfferBanner)
				(adViewer as FenriRelViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
		}
	}
	/// <summary>
	/// Clears the popup's touch tracking so that the next touch can start a new one.
	/// </summary>
	public void Reset() {
		lastFingerId = -1;
		isDraging = false;
	}
	/// <summary>
	/// Only one branch runs per frame. An open popup takes priority, then a running restore, and
	/// only after that does the back key leave the scene, so the back key has no effect while a
	/// restore runs.
	/// </summary>
	public void Update () {
		#region Back Key Control
		if(isPurchaseConfirm) {
			if(Input.touchCount == 0) Reset();
			
			else {
				Touch t = Input.GetTouch(0);
				if (lastFingerId == -1 && !dragSection.Contains(t.position) && t.phase==TouchPhase.Began) {
					lastFingerId = t.fingerId;
					isDraging = true;
				}
				
				// Once a touch is tracked, the method returns early, so the back-key check below
				// is skipped for as long as the touch is down.
				if(isDraging) {
					if (t.phase==TouchPhase.Ended || t.phase==TouchPhase.Canceled)
						StartCoroutine(setPurchaseConfirm(false));
					return;
				}
			}
			if(Utility.onBack_check ())
			StartCoroutine(this.setPurchaseConfirm (false));
		} else if (waitRestore) doAndroid_IAB_Restore();
		else if(Utility.onBack_check ())
			OnButtonBack();
		#endregion
	}
	
	/// <summary>
	/// Handler for the back button. If the popup is open it closes the popup; otherwise it leaves
	/// the scene.
	/// </summary>
	public void OnButtonBack(GameObject gameObject) {
		if(Debug.isDebugBuild) Debug.Log("ProductMain OnButtonBack");
		if(isPurchaseConfirm) {
			ConstInstance.PlaySound((int)SoundIdx.Back);
			StartCoroutine(setPurchaseConfirm (false));
		}
		else
			OnButtonBack();
	}
	/// <summary>
	/// Hides the banner before the fade so that it does not stay over the next scene.
	/// </summary>
	public void OnButtonBack() {
		showAD(false);
		ConstInstance.PlaySound((int)SoundIdx.Back);
		if(Debug.isDebugBuild) Debug.Log("OnButtonBack() backlevelName : " + backlevelName);
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(backlevelName, true );
	}
	/// <summary>
	/// Handler for a tab click. It reads the tab index and owned state from the clicked ProductData
	/// and highlights that tab before refreshing the panel.
	/// </summary>
	public void OnButtonChoose (GameObject gameObject ) {
		ProductData _script = gameObject.GetComponent(typeof(ProductData)) as ProductData;
		if(Debug.isDebugBuild) Debug.Log("ProductMain OnButtonChoose="+_script.itemIndex+","+_script.isHave);
		buttonGroupHandler.setTabIndex(_script.itemIndex);
		OnButtonChoose(_script.itemIndex,_script.isHave);
	}
	public void OnButtonChoose(int idx) {
		OnButtonChoose(idx, productScript[idx].isHave);
	}
	public void OnButtonChoose(int idx, bool hasBuy) {
		// Choosing the tab that is already selected counts as a double click. With VELNENO it
		// buys at once if the item is not owned. checkDoubleClick stays false until the end of
		// Start, so the initial selection never triggers this.
		if(checkDoubleClick && buttonIndex==idx) {
			isDoubleClick = true;
			if(Debug.isDebugBuild) Debug.Log("OnButtonChoose DoubleClick!!");
		} else
			isDoubleClick = false;
		
		buttonIndex = idx;

		// In non-VELNENO builds, tab 0 never shows a buy button. It is marked owned through
		// purchases instead.
		buyButton.gameObject.SetActive(!ConstInstance.useVELNENO_IAP?(buttonIndex!=0&&!hasBuy):!hasBuy);
		// Enabled first, because the coin-trade branch below may disable it again when the player
		// has too few coins.
		buyButton.isEnabled = true;
		ItemStatus.gameObject.SetActive(hasBuy);
		if(ConstInstance.useVELNENO_IAP) {
			if(isDoubleClick && !hasBuy) {
				OnButtonBuy();
				return;
			}
			ItemPriceSprite.gameObject.SetActive(false);
			ItemPriceText.gameObject.SetActive(!hasBuy);
			ItemPriceTextArial.gameObject.SetActive(false);
			// The VELNENO price table is indexed by item code. The other table is indexed by
			// buildLocal and then by tab index.
			ItemPriceText.text = ConstInstance.showIAPCost?LevelData.IAP_Item_PRICE_VELNENO[iapIndexList[buttonIndex]]:string.Empty;
		} else {
			// Tab 0 shows no price. For tabs 5 and 6, buying needs enough coins; for example, a
			// cost of "100" with 80 coins disables the buy button.
			if(buttonIndex==0) {
				ItemPriceSprite.gameObject.SetActive(false);
				ItemPriceText.gameObject.SetActive(false);
				ItemPriceTextArial.gameObject.SetActive(false);
			} else if(buttonIndex==5 || buttonIndex ==6) {
				int iapCost = int.Parse(IAPStoreItemData[buttonIndex][2], System.Globalization.NumberStyles.AllowThousands);
				buyButton.isEnabled = ConstInstance.getPlayerCoin()>=iapCost;
				ItemPriceSprite.gameObject.SetActive(true);
				// The price is shown as a sprite, looked up by buildLocal and then by tab index.
				ItemPriceSprite.spriteName = LevelData.IAP_Item_PRICE[(int)ConstInstance.buildLocal][(int)buttonIndex];
				ItemPriceText.gameObject.SetActive(false);
				ItemPriceTextArial.gameObject.SetActive(false);
			} else {
				ItemPriceSprite.gameObject.SetActive(false);
				ItemPriceText.gameObject.SetActive(!hasBuy);
				ItemPriceTextArial.gameObject.SetActive(false);
				ItemPriceText.text = LevelData.IAP_Item_PRICE[(int)ConstInstance.buildLocal][idx];
			}
		}

		// The info sprite comes from column 1; for example, tab 5 with the offer wall on gives
		// "iap_info_05_2".
		ItemMessage.spriteName = item_info + IAPStoreItemData[buttonIndex][1];
	}
	/// <summary>
	/// In non-VELNENO builds, tabs 5 and 6 open the confirmation popup first. Every other case buys
	/// straight away.
	/// </summary>
	public void OnButtonPurchase(GameObject gameObject) {
		if(Debug.isDebugBuild) Debug.Log("ProductMain OnButtonPurchase buttonIndex="+buttonIndex);
		if(ConstInstance.useVELNENO_IAP) OnButtonBuy();
		else if(buttonIndex==5 || buttonIndex==6) {
			ConstInstance.PlaySound((int)SoundIdx.Button);
			StartCoroutine(setPurchaseConfirm (true));
			waitToContinueCnt = 0;
		} else
			OnButtonBuy();
	}
	/// <summary>
	/// Runs the trade for the tab still selected, then closes the popup.
	/// </summary>
	public void OnButtonPurchaseConfirmOK (GameObject gameObject) {
		OnButtonBuy();
		StartCoroutine(setPurchaseConfirm(false));
	}
	public void OnButtonPurchaseConfirmCancel (GameObject gameObject) {
		StartCoroutine(setPurchaseConfirm (false));
	}
	/// <summary>
	/// A tab with a store code starts a store purchase. Tabs with code -1 other than 5 and 6 do
	/// nothing. For tab 6 without the offer wall, a player with at least 500 coins passes 600000 to
	/// setPlayerCash and -500 to updatePlayerCoin, and the result is saved.
	/// </summary>
	public void OnButtonBuy() {
		if(iapIndexList[buttonIndex]!=-1)
			StartCoroutine(doIAPPurchase(iapIndexList[buttonIndex]));
		else {
			switch(buttonIndex) {
			case 5:
			case 6:
				int iapCost = int.Parse(IAPStoreItemData[buttonIndex][2], System.Globalization.NumberStyles.AllowThousands);
				int iapValue = int.Parse(IAPStoreItemData[buttonIndex][3], System.Globalization.NumberStyles.AllowThousands);
				if(ConstInstance.getPlayerCoin()>=iapCost) {
					ConstInstance.PlaySound((int)SoundIdx.Button);
					ConstInstance.setPlayerCash(iapValue);
					ConstInstance.updatePlayerCoin(-iapCost);
					ConstInstance.writeFile(true);
					updateCash();
					updateCoin();
					// Checks the coins again after the deduction, so the button turns off once the
					// next trade can't be afforded.
					buyButton.isEnabled = ConstInstance.getPlayerCoin()>=iapCost;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Shows the loading icon and locks the back button, the buy button and the main UI camera
	/// until the store call finishes. In non-VELNENO builds, consumable items are consumed on both
	/// success and failure. On success, SetPurchaseWork unlocks the UI; on failure, it is unlocked
	/// here.
	/// </summary>
	public IEnumerator doIAPPurchase(int idx) {
		if(idx==-1) {
			if(Debug.isDebugBuild) Debug.Log("doIAPPurchase - idx = -1");
			yield break;
		}
		ConstInstance.PlaySound((int)SoundIdx.Button);
		savePurchaseIdx = idx;
		NGUITools.SetActive(loadingIcon, true);
		backButton.isEnabled = false;
		buyButton.isEnabled = false;
		enableProductButton(false);
		yield return StartCoroutine(IAPData.instance.doItemPurchase(idx));
		if(Debug.isDebugBuild) Debug.Log("doIAPPurchase() isPurchaseSucceeded: "+IAPData.instance.isPurchaseSucceeded());
		if(IAPData.instance.isPurchaseSucceeded()) {
			if(!ConstInstance.useVELNENO_IAP && IAPData.instance.isConsumable(idx))
				yield return StartCoroutine(IAPData.instance.doItemConsumeProduct(idx));
			SetPurchaseWork (idx);
		} else {
			if(!ConstInstance.useVELNENO_IAP && IAPData.instance.isConsumable(idx))
				yield return StartCoroutine(IAPData.instance.doItemConsumeProduct(idx));
			NGUITools.SetActive(loadingIcon, false);
			backButton.isEnabled = true;
			buyButton.isEnabled = true;
			enableProductButton(true);
		}
	}
	/// <summary>
	/// The count turns red when it is zero.
	/// </summary>
	public void updateCash() {
		currentCash = ConstInstance.getPlayerCash();
		cashText.text = string.Empty + currentCash;
		cashText.color = currentCash!=0?Color.white:Color.red;
	}
	public void updateCoin() {
		currentCoin = ConstInstance.getPlayerCoin();

		if(Debug.isDebugBuild) Debug.Log("updateCoin()-in 1 - currentCoin :" + currentCoin + " , coinText.text:" + coinText.text);
		coinText.text = currentCoin.ToString();
		coinText.color = currentCoin!=0?Color.white:Color.red;
	}
    /// <summary>
    /// Starts the restore state machine from step 0 on the next Update.
    /// </summary>
    public void OnButtonRestore(GameObject gameObject) {
		ConstInstance.PlaySound((int)SoundIdx.Button);
		if(Debug.isDebugBuild) Debug.Log("ProductMain OnButtonRestore");
		waitRestore = true;
		restoreStatus = 0;
	}
	/// <summary>
	/// Takes a tab index, not an item code, and marks that tab as owned.
	/// </summary>
	private void setBuyIcon(int index) {
		productScript[index].showHaveProduct();
	} 
	/// <summary>
	/// Applies the purchase through IAPData and then refreshes the screen. Gold and coin packs
	/// leave the buy button enabled so they can be bought again, while one-time items mark their
	/// tab as owned and disable it. In every case the UI is unlocked and banners are hidden.
	/// </summary>
	void SetPurchaseWork(int idx) {
		IAPData.instance.PurchaseWork(idx);
		if(ConstInstance.useVELNENO_IAP) {
			if(idx==IAPData.Item_Idx_Gold1 || idx==IAPData.Item_Idx_Gold2 || idx==IAPData.Item_Idx_Gold3 || idx==IAPData.Item_Idx_Gold4 ) {
				updateCoin();
				buyButton.isEnabled = true;
			} else if(idx==IAPData.Item_VELNENO_Coin1 || idx==IAPData.Item_VELNENO_Coin2 ) {
				updateCash();
				buyButton.isEnabled = true;
			} else if(idx==IAPData.Item_Idx_FreeAmmo ) {
				setBuyIcon(7);
				buyButton.isEnabled = false;
			} else if(idx==IAPData.Item_VELNENO_FirstBuy ) {
				updateCoin();
				updateCash();
				setBuyIcon(6);
				buyButton.isEnabled = false;
			}
		} else {
			if(idx==IAPData.Item_Idx_Gold1 || idx==IAPData.Item_Idx_Gold2 || idx==IAPData.Item_Idx_Gold3 || idx==IAPData.Item_Idx_Gold4 ) {
				updateCoin();
				buyButton.isEnabled = true;
			} else if(idx==IAPData.Item_Idx_UnlockAllStages) {
				setBuyIcon(9);
				buyButton.isEnabled = false;
			} else if(idx==IAPData.Item_Idx_FreeAmmo) {
				setBuyIcon(8);
				buyButton.isEnabled = false;
			} else if(idx==IAPData.Item_Idx_VIP) {
				setBuyIcon(7);
				buyButton.isEnabled = false;
			}
			// In non-VELNENO builds, any successful purchase marks tab 0 as owned, and every
			// purchase hides and removes banner ads.
			setBuyIcon(0);
		}
		waitToContinueCnt = 0;
		backButton.isEnabled = true;
		enableProductButton(true);
		NGUITools.SetActive(loadingIcon, false);
		showAD(false);
		removeAds();
	}
	/// <summary>
	/// Swaps the two cameras so that only the popup receives input while it is open. The labels
	/// show the raw table strings, such as "100" and "100,000". When hiding, the coroutine yields
	/// one frame before zeroing the counter.
	/// </summary>
	public IEnumerator setPurchaseConfirm(bool _show) {
		Reset();
		isPurchaseConfirm = _show;
		if(_show) {
			gui_purchaseConfirm_Coin.text = IAPStoreItemData[buttonIndex][2];
			gui_purchaseConfirm_Cash.text = IAPStoreItemData[buttonIndex][3];
		}
		NGUITools.SetActive(this.purchaseConfirmPage, _show);
		NGUITools.SetActive(this.purchaseConfirmPageBackBtn, _show);
		uiCamera_Main.enabled = !_show;
		uiCamera_PopUp.enabled = _show;
		if(!_show) yield return null;
		waitToContinueCnt = !_show?0:0.1f;
	}
	/// <summary>
	/// Step 0 starts billing init, step 1 waits for the billing-support check, and step 2 waits for
	/// the restore result. Both exits clear waitRestore, set initIAPItemPrice and refresh the
	/// selected tab so that prices are shown.
	/// </summary>
	public void doAndroid_IAB_Restore() {
		switch (restoreStatus) {
		case 0:
			if(Debug.isDebugBuild) Debug.Log("doAndroid_IAB_Restore() IAPData.instance.doInit()");
			StartCoroutine(IAPData.instance.doInit());
			if(loadingIcon) NGUITools.SetActive(loadingIcon, true);
			restoreStatus = 1;
			break;
		case 1:
			if(IAPData.instance.isBillingSupportedCheckDone()) {
				if(IAPData.instance.isBillingSupported()) {
					restoreStatus = 2;
					if(Debug.isDebugBuild) Debug.Log("doAndroid_IAB_Restore() IAPData.instance.doItemRestore");
					StartCoroutine(IAPData.instance.doItemRestore());
				} else {
					if(Debug.isDebugBuild) Debug.Log("doAndroid_IAB_Restore() IAPData.instance.isBillingSupported = false");
					if(loadingIcon) NGUITools.SetActive(loadingIcon, false);
					waitRestore = false;
					ConstInstance.initIAPItemPrice = true;
					OnButtonChoose(buttonIndex);
				}
			}
			break;
		case 2:
			if(IAPData.instance.isRestoreCheckDone()) {
				if(IAPData.instance.isRestoreSucceeded()) {
					if(Debug.isDebugBuild) Debug.Log("StoreKitInit() IAPData.ItemStatus[ IAPData.Item_Idx_RemoveAds ] = "+ConstInstance.itemStatus[IAPData.Item_Idx_RemoveAds]);
					// In AdMob builds, a restored remove-ads item or any earlier purchase saves
					// the restore result and turns banners off.
					if(ConstInstance.useAdMob)
					if(ConstInstance.itemStatus[IAPData.Item_Idx_RemoveAds]==1 || IAPData.instance.hasBuyIap()) {
						ConstInstance.saveRestoreResult(1);
						removeAds();
					}
				} else {
					if(Debug.isDebugBuild) Debug.Log("doAndroid_IAB_Restore() IAPData.instance.isPurchaseSucceeded = false");
				}
				if(loadingIcon) NGUITools.SetActive(loadingIcon, false);
				waitRestore = false;
				ConstInstance.initIAPItemPrice = true;
				OnButtonChoose(buttonIndex);
			}
			break;
		}
	}
	/// <summary>
	/// Returns the first tab whose item code matches, or -1 if none does. Passing -1 itself returns
	/// the first non-store tab, which is tab 5 in non-VELNENO builds.
	/// </summary>
	public static int getIAPStoreIndex(int itemCode) {
		for(int i=0 ; i<iapIndexList.Length ; i++) {
			if(iapIndexList[i] == itemCode) return i;
		}
		return -1;
	}
	/// <summary>
	/// With a viewer present it disables that viewer's ads. Without one, it sets the matching
	/// viewer class's static isShowAds to false.
	/// </summary>
	public void removeAds() {
		if(adViewer!=null) {
			if(ConstInstance.useAdMob)
				(adViewer as AdMobViewer).disableAds(Debug.isDebugBuild);
			else if(ConstInstance.useAdwo)
				(adViewer as AdwoViewer).disableAds(Debug.isDebugBuild);
			else if(ConstInstance.useUmeng)
				(adViewer as UmengViewer).disableAds(Debug.isDebugBuild);
			else if(ConstInstance.useFenriRelOfferBanner)
				(adViewer as FenriRelViewer).disableAds(Debug.isDebugBuild);
		} else {
			if(ConstInstance.useAdMob)
				AdMobViewer.isShowAds = false;
			else if(ConstInstance.useAdwo)
				AdwoViewer.isShowAds = false;
			else if(ConstInstance.useUmeng)
				UmengViewer.isShowAds = false;
			else if(ConstInstance.useFenriRelOfferBanner)
				FenriRelViewer.isShowAds = false;
		}
	}
	/// <summary>
	/// Enables or disables the main UI camera as a whole, so every widget on the main screen is
	/// blocked or unblocked, not only the product tabs.
	/// </summary>
	public void enableProductButton(bool _enable) {
		uiCamera_Main.enabled = _enable;
	}
}
