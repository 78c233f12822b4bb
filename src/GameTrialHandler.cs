/*
 * Offers to buy the current trial equipment pack outright once its trial ends, for a coin price
 * plus bonus cash. teachingSubLevel indexes TrialPacks, TrialPrice and the offer text. showPage
 * switches the panel and cameras, and closing it hands control back to the GameResultHandler given
 * through setDisplayData. Buying spends coins at once or, when coins are short, first runs an
 * in-app purchase, optionally behind IAPConfirmHandler. isPause blocks repeat clicks and the back
 * key while a purchase is in progress.
 */
using UnityEngine;

[System.Serializable]
public class GameTrialHandler : MonoBehaviour
{
	public GameObject trialPanel;
	public UICamera resultCamera;
	public UICamera trialCamera;
	
	public UILabel trialCost;
	public UILabel own_Coin;
	public UILabel trialInfo;

	
	private OptionMode prePageOption;
	private object prePageHandler;
	
	/// <summary>
	/// Equipment rows passed to setDefaultEquipment, indexed by teachingSubLevel and hasTrialPacks.
	/// </summary>
	static public int[][] TrialPacks = new int[][] {
		new int[]{15, 0, 0, 0},
		new int[]{7, 7, 0, 20},
		new int[]{6, 13, 0, 23}
	};
	
	/// <summary>
	/// Each pack's row is [coin price, cash granted on purchase]; row 0 costs nothing.
	/// </summary>
	static public int[][] TrialPrice = new int[][] {
		new int[]{0, 0},
		new int[]{290, 30000},
		new int[]{290, 30000}
	};
	
	/// <summary>
	/// Picked by index; ##1 is replaced with a number before display.
	/// </summary>
	static public string[] TrialString = new string[] {		
		"点击关卡[ffff00]##1[-]开始游戏", 
		"报告长官!这里有一批新进的人员及装备, 包含 [ffff00]M4A1突击步枪[-], [ffff00]M4 SUPER 90散弹枪[-] 以及 [ffff00]佣兵JOHN[-] 等.\n请您试用看看!",
		"报告长官!这里有一批新进的人员及装备, 包含 [ffff00]AWP狙击枪[-], [ffff00]HK MP7A1冲锋枪[-] 以及 [ffff00]佣兵KUO[-] 等.\n请您试用看看!",
		"礼包试用已经结束. 是否永久拥有该礼包?\n加赠[ffff00]##1[-]游戏币, 超值优惠,错过不再!!",
		"点击图标进入装备商店"
	};
	
	
	
	private bool isPause;
	private bool hasClickBuy;
	
	public void Start ()
	{
	}
	
	public void setDisplayData(GameObject gameObject, OptionMode mode)
	{
		prePageOption = mode;
		switch (prePageOption) {
			// Only the game result page is handled; other modes leave prePageHandler as it was.
			case OptionMode.GamePage:
				prePageHandler = gameObject.GetComponent(typeof(GameResultHandler)) as GameResultHandler; 
				break;
		}
	}
	
	public void showPage(bool isShow)
	{		
		NGUITools.SetActive(trialPanel.gameObject, isShow);
		resultCamera.enabled = !isShow;
		trialCamera.enabled = isShow;
		
		if(isShow) {
			trialCost.text = "" + TrialPrice[ConstInstance.teachingSubLevel][0];
			// For example, pack 1 shows a price of 290 coins, and its text states a 30000 bonus.
			trialInfo.text = TrialString[3].Replace("##1", ""+TrialPrice[ConstInstance.teachingSubLevel][1]);
			updateCoin();
			hasClickBuy = false;
		} else {
			switch (prePageOption) {
				case OptionMode.GamePage:
					// Closing clears the trial flag, refreshes tutorial state and lets the result
					// page take input again.
					ConstInstance.hasEquipTrial = 0;					
					ConstInstance.updateTeach();
					(prePageHandler as GameResultHandler).setPopPause(false);
					break;
			}
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{		
		if(isPause) 
			return;
		if(Paladin.Util.Utility.onBack_check()) {	
			onTrialKitButtonCancel();
		}
	}
	
	public void onTrialKitButtonOK()
	{
		ConstInstance.PlaySound(0);
		if(isPause) 
			return;
			
		FlurryUtil.VELNENOEventLog("TrialPack", "Pack" + ConstInstance.teachingSubLevel + "Click", "Buy");
		
		ConstInstance.PlaySound(0);
		isPause = true;
		
		// Coins still missing. For example, a price of 290 with 100 owned gives 190, which
		// getNeedCoinIndex maps to an IAP item.
		var needCoin = TrialPrice[ConstInstance.teachingSubLevel][0] - ConstInstance.getPlayerCoin();
		if(Debug.isDebugBuild)
			Debug.Log("onTrialKitButtonOK needCoin: " + needCoin);
		
		if(needCoin > 0) {
			iapIdx = IAPData.instance.getNeedCoinIndex(needCoin);
			// With showIAPCost set, the confirm dialog decides; otherwise the purchase starts at
			// once.
			if(ConstInstance.showIAPCost) {
				showIAPConfirm(true);
				iapConfirm.showPage(true, 1, iapIdx);
			} else
				StartCoroutine(doIAPPurchase());
		} else
			updatePurchase();	
	}
	
	public int iapIdx;
	public IAPConfirmHandler iapConfirm;
	
	public void showIAPConfirm(bool isShow)
	{		
		// The callback is cleared on hide, so only a dialog opened from here reports back.
		if(isShow)
			iapConfirm.onIAPConfirmResult = onIAPConfirmResult;
		else
			iapConfirm.onIAPConfirmResult = null;
		
		// The trial panel is hidden while the confirm dialog is up.
		NGUITools.SetActive(trialPanel.gameObject, !isShow);
	}
		
	public void onIAPConfirmResult(bool clickBuy)
	{		
		showIAPConfirm(false);
		if(clickBuy)
			StartCoroutine(doIAPPurchase());
		else
			isPause = false;		
	}

	public System.Collections.IEnumerator doIAPPurchase()
	{
		yield return StartCoroutine(IAPData.instance.doItemPurchase(iapIdx));
		
		if(Debug.isDebugBuild)
			Debug.Log("GameTrialHandler onTrialKitButtonOK, isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
		if(IAPData.instance.isPurchaseSucceeded()) {
			IAPData.instance.PurchaseWork(iapIdx);			
			FlurryUtil.VELNENOEventLog("TrialPack", "Pack" + ConstInstance.teachingSubLevel + "IAP", "Success");
		} else {
			if(IAPData.instance.isPurchaseCancel())
				FlurryUtil.VELNENOEventLog("TrialPack", "Pack" + ConstInstance.teachingSubLevel + "IAP", "Cancel");
			else
				FlurryUtil.VELNENOEventLog("TrialPack", "Pack" + ConstInstance.teachingSubLevel + "IAP", "Fail");
			
			// A failed or cancelled purchase releases isPause, so the player can try again or
			// close.
			isPause = false;
			yield break;
		}
		
		// A successful purchase can still leave too few coins; then only the label is refreshed
		// and nothing is spent.
		if(ConstInstance.getPlayerCoin() < TrialPrice[ConstInstance.teachingSubLevel][0]) {
			updateCoin();
			isPause = false;
			yield break;
		}
		updatePurchase();
	}
	
	public void updatePurchase()
	{
		ConstInstance.updatePlayerCoin(-TrialPrice[ConstInstance.teachingSubLevel][0]);
		ConstInstance.updatePlayerCash(TrialPrice[ConstInstance.teachingSubLevel][1]);
		
		updateCoin();
		
		// Records the bought pack; cancelling later passes its TrialPacks row to
		// setDefaultEquipment.
		ConstInstance.hasTrialPacks = ConstInstance.teachingSubLevel;
		
		ConstInstance.storeData(StoreDataType.Teaching, true);
		ConstInstance.writeFile(true);
		
		showPage(false);
		
		isPause = false;
	}

	public void onTrialKitButtonCancel()
	{
		ConstInstance.PlaySound(1);
		ConstInstance.setDefaultEquipment(TrialPacks[ConstInstance.teachingSubLevel], TrialPacks[ConstInstance.hasTrialPacks]);
		
		ConstInstance.writeFile(true);			
		
		if(!hasClickBuy)		
			FlurryUtil.VELNENOEventLog("TrialPack", "Pack" + ConstInstance.teachingSubLevel + "Click", "Close");
		
		showPage(false);
	}
	
	public void updateCoin()
	{
		own_Coin.text = "" + ConstInstance.getPlayerCoin();
		// Red while coins are below the current pack's price.
		own_Coin.color = (TrialPrice[ConstInstance.teachingSubLevel][0] <= ConstInstance.getPlayerCoin()) ? Color.white : Color.red;
	}
}
