// TEMPORARY minimal stand-ins so the level scene builds before the store, level-select and dialog
// issues land: IAPData (IAPData.cs does not compile yet), IAPConfirmHandler, GameStoreHandler and
// MissionEventHandler (only what GameResultHandler, GameTrialHandler and GameControl call), and the
// Baidu billing SDK's pause call. Delete this file when those files compile.
using System.Collections;
using UnityEngine;

public class IAPData
{
	public static int Item_Idx_Gold4 = 4;
	public static int Item_VELNENO_FirstBuy = 9;
	public static IAPData instance = new IAPData();

	/// <summary>Billing answers unpaid.</summary>
	public virtual IEnumerator doItemPurchase(int index) { yield break; }
	public virtual bool isPurchaseSucceeded() { return false; }
	public virtual bool isPurchaseCancel() { return true; }
	public virtual void PurchaseWork(int itemIndex) {}
	public virtual int getNeedCoinIndex(int needCoin) { return 0; }
}

public class IAPConfirmHandler : MonoBehaviour
{
	public delegate void IAPConfirmResult(bool clickBuy);
	public IAPConfirmResult onIAPConfirmResult;
	public virtual void showPage(bool show, int moneyType, int iapIdx) {}
}

public class GameStoreHandler : MonoBehaviour
{
	public virtual void showGameStore(bool show) {}
}

public class MissionEventHandler : MonoBehaviour
{
	public virtual void showPage() {}
}

public class UnionBillingAndroid
{
	public static UnionBillingAndroid Instance = new UnionBillingAndroid();
	public virtual void DKPlatformGamePause() {}
}
