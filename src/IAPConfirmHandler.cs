using UnityEngine;

/// <summary>
/// The popup that shows a store pack's name, price and amount before a top-up purchase. The caller
/// switches its own cameras and sets onIAPConfirmResult; OK or Cancel (or the back key) hides the
/// page and answers it.
/// </summary>
[System.Serializable]
public class IAPConfirmHandler : MonoBehaviour
{
	public delegate void IAPConfirmResult(bool clickBuy);
	public IAPConfirmResult onIAPConfirmResult;

	public GameObject confirmPage;
	public UILabel itemNameText;
	public UILabel itemCostText;
	public UILabel itemValueText;
	public UISprite moneyIcon;
	string[] moneyIconName = new string[] {"icon_cash_s", "icon_coin_s"};
	private bool isShow = false;

	public virtual void showPage(bool show, int moneyType, int iapIdx)
	{
		isShow = show;
		NGUITools.SetActive(confirmPage, show);
		if(!show) return;
		itemNameText.text = (iapIdx < IAPData.ItemName.Length) ? IAPData.ItemName[iapIdx] : string.Empty;
		itemCostText.text = (iapIdx < LevelData.IAP_Item_PRICE_VELNENO.Length) ? LevelData.IAP_Item_PRICE_VELNENO[iapIdx] : string.Empty;
		int amount = (moneyType == (int)MoneyIconType.Coin) ? IAPData.instance.getIapCoin(iapIdx - IAPData.Item_Idx_Gold1)
														   : IAPData.instance.getIapCash(iapIdx - IAPData.Item_VELNENO_Rookie);
		itemValueText.text = string.Empty + amount;
		moneyIcon.spriteName = moneyIconName[moneyType];
	}

	public virtual void Update()
	{
		if(isShow && Paladin.Util.Utility.onBack_check()) answer(false);
	}

	public virtual void OnButtonOK(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Button);
		answer(true);
	}

	public virtual void OnButtonCancel(GameObject gameObject)
	{
		ConstInstance.PlaySound((int)SoundIdx.Back);
		answer(false);
	}

	/// <summary>The callback clears the field while it runs, so a copy is called.</summary>
	void answer(bool clickBuy)
	{
		showPage(false, 0, 0);
		IAPConfirmResult result = onIAPConfirmResult;
		if(result != null) result(clickBuy);
	}
}
