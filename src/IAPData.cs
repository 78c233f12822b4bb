/*
 * Maps the game's purchasable items to per-store product codes, sends purchase, consume and
 * restore requests to the billing manager chosen by ConstInstance.operatorChannel, and applies the
 * results to saved player state. The static tables are picked once, when the type initializes,
 * from ConstInstance build flags, and most of them are indexed by the item numbers in the Item_
 * fields. A purchase runs as a coroutine on the channel's manager, and the status methods read
 * their answers back from that same manager. Ownership lives in ConstInstance.itemStatus;
 * PurchaseWork grants an item's effect, RestoreWork re-applies it, and changes are saved through
 * ConstInstance.storeData followed by writeFile.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Security.Cryptography;

[Serializable]
public class IAPData : MonoBehaviour 
{	
	/// <summary>
	/// Singleton reference set by the first instance to run Awake; handleRestore and RestoreWork
	/// route calls through it rather than through this.
	/// </summary>
	public static IAPData 		instance;

	/// <summary>
	/// Item indices shared by ItemCode, ItemName, ItemCost, consumableItem and
	/// ConstInstance.itemStatus. Indices 8 to 11 only have product codes in the 12-entry VELNENO
	/// tables; the other code tables stop at index 7.
	/// </summary>
	public static int			Item_Idx_RemoveAds     	= 0;
	public static int			Item_Idx_Gold1 			= 1;
	public static int			Item_Idx_Gold2 			= 2;
	public static int			Item_Idx_Gold3 			= 3;
	public static int			Item_Idx_Gold4 			= 4;
	public static int			Item_Idx_VIP 			= 5;
	public static int			Item_Idx_FreeAmmo		= 6;
	public static int			Item_Idx_UnlockAllStages= 7;
	public static int			Item_VELNENO_Rookie		= 8;
	public static int			Item_VELNENO_FirstBuy		= 9;
	public static int			Item_VELNENO_Coin1			= 10;
	public static int			Item_VELNENO_Coin2			= 11;
	
	/// <summary>
	/// Product code per item index, chosen by the first condition in this chain that matches,
	/// tested top to bottom. The five VELNENO tables have 12 entries and hold "-1" at indices 0, 5
	/// and 7, so those items carry no code on those channels; every other branch yields the same
	/// 8-entry table for indices 0 to 7.
	/// </summary>
	public static string[]		ItemCode = (ConstInstance.operatorChannel == OperatorChannel.AndroidMarket
					|| ConstInstance.operatorChannel == OperatorChannel.Amazon)?
					new string[]{"100","101","102","103","104","105","106","107"}:(ConstInstance.operatorChannel == OperatorChannel.TStore
					&& ConstInstance.buildLocal == Local.ko_KR)?
					new string[]{"100","101","102","103","104","105","106","107"}:(ConstInstance.operatorChannel == OperatorChannel.KT
					&& ConstInstance.buildLocal == Local.ko_KR)?
					new string[]{"100","101","102","103","104","105","106","107"}:(ConstInstance.operatorChannel == OperatorChannel.LG
					&& ConstInstance.buildLocal == Local.ko_KR)?
					new string[]{"100","101","102","103","104","105","106","107"}:(ConstInstance.useVELNENO_CMIAP)?
					new string[]{"-1","002","003","004","005","-1","009","-1","001","008","006","007"}:(ConstInstance.useVELNENO_MMIAP)?
					new string[]{"-1","30000882485502","30000882485503","30000882485504","30000882485505","-1","30000882485509","-1","30000882485501","30000882485508","30000882485506","30000882485507"}:(ConstInstance.useVELNENO_CTIAP)?
					new string[]{"-1","5123194","5123195","5123196","5123197","-1","5123201","-1","5123193","5123200","5123198","5123199"}:(ConstInstance.useVELNENO_CUIAP)?
					new string[]{"-1","002","003","004","005","-1","009","-1","001","008","006","007"}:(ConstInstance.useVELNENO_UnionIAP)?
					new string[]{"-1","002","003","004","005","-1","009","-1","001","008","006","007"}:
					new string[]{"100","101","102","103","104","105","106","107"};
	
	/// <summary>
	/// Sized from ItemCode.Length, which works only because static field initializers run in
	/// textual order and ItemCode is declared above this line.
	/// </summary>
	public static bool[]		ItemManagered = new bool[ItemCode.Length];
	
	/// <summary>
	/// Coins granted per pack, indexed by item index minus Item_Idx_Gold1, so Gold1 to Gold4 read
	/// entries 0 to 3. In the VELNENO table, Rookie (8) reads entry 7 and FirstBuy (9) reads entry
	/// 8; entries 4 to 6 hold -1.
	/// </summary>
	public static int[]			iapAddCoinList = (ConstInstance.buildLocal == Local.ko_KR)?
												 new int[]{100, 220, 600, 1500}:(ConstInstance.useVELNENO_IAP)?
												 new int[]{60, 130, 225, 340, -1, -1, -1, 10, 220}:
												 new int[]{100, 220, 600, 1500};

	/// <summary>
	/// Cash granted, indexed by item index minus Item_VELNENO_Rookie. With the VELNENO table,
	/// Rookie reads 10000, FirstBuy 150000, Coin1 150000 and Coin2 320000. getNeedCashIndex
	/// compares only entries 2 and 3.
	/// </summary>
	public static int[]			iapAddCashList = (ConstInstance.buildLocal == Local.ko_KR)?
												 new int[]{100000, 600000}:(ConstInstance.useVELNENO_IAP)?
												 new int[]{10000, 150000, 150000, 320000}:
												 new int[]{100000, 600000};
	
	/// <summary>
	/// One flag per item index 0 to 7; only the four gold packs (indices 1 to 4) are marked 1,
	/// which is what isConsumable reports.
	/// </summary>
	int[]						consumableItem = new int[]{0, 1, 1, 1, 1, 0, 0, 0};
	
	/// <summary>
	/// Display names per item index for VELNENO builds, in the same 12-slot order as ItemCode.
	/// Other builds get a single "-1" entry.
	/// </summary>
	public static string[]		ItemName = (!ConstInstance.useVELNENO_IAP)?
										  new string[]{"-1"}:
										  new string[]{"-1","60钻石包","130钻石包","225钻石包","340钻石包","-1","無限彈葯包","-1","新手礼包","豪华首充礼包","15万游戏币包","32万游戏币包"};  
	
	/// <summary>
	/// Cost strings per item index for VELNENO builds, in the same order as ItemName. Other builds
	/// get a single "-1" entry.
	/// </summary>
	public static string[]		ItemCost = (!ConstInstance.useVELNENO_IAP)?
										   new string[]{"-1"}:
										   new string[]{"-1","600","1200","2000","2900","-1","1200","-1","10","2900","1500","2900"};
	
	#region Item Purchase Handling
	//-----------------------------------IAP Behavior----------------------------------------------
	public virtual void  Awake ()
	{
		// When no IAP backend flag is set, the object is removed. Unity defers Destroy until the
		// end of the frame, so the singleton logic below still runs in this call.
		if(!ConstInstance.useAndroidIAB && !ConstInstance.useAmazonIAP 
			&& !ConstInstance.useTStoreIAP && !ConstInstance.useLGIAP && !ConstInstance.useKTIAP
			&& !ConstInstance.useVELNENO_IAP)
			Destroy(gameObject);
		
		// Keeps one instance: a later copy destroys its own GameObject, and the first copy claims
		// instance and renames its GameObject after the runtime type, so a subclass name shows up.
		if(instance) 
		{
			if(instance != this) Destroy(gameObject);
		}
		else {
			instance = this;
			gameObject.name = GetType().ToString();
			// DontDestroyOnLoad works only on root GameObjects, so a child copy stays attached to
			// its parent and is unloaded with the scene.
			if(!transform.parent)
			{
				DontDestroyOnLoad(this);
			}
		}
	}

	/// <summary>
	/// Shortcut for a status change that does not start RestoreWork.
	/// </summary>
	public virtual void setItemStatus(string itemCode, bool isPurchased)
	{ 
		setItemStatus(itemCode, isPurchased, false);
	}

	//Runtime
	public virtual void setItemStatus(string itemCode, bool isPurchased, bool restore)
	{ 		
		// Scans every slot instead of stopping at the first match, so a code that appears at
		// several indices updates all of them. A code with no match changes nothing.
		for(int i = 0; i < ItemCode.Length; i++)
		{
			if(ItemCode[i] == itemCode)
			{
				// Setting isPurchased false clears only this slot. Setting it true also marks
				// RemoveAds as owned, so any purchase removes ads.
				ConstInstance.itemStatus[i] = (!isPurchased)?0:1;
				if(isPurchased)
				{
					ConstInstance.itemStatus[Item_Idx_RemoveAds] = 1;
				}

				if(isPurchased)
				{
					// Used by handleRestore: each restored match starts its own RestoreWork
					// coroutine on this object, after its status has already been set to 1.
					if(restore) StartCoroutine(RestoreWork(i));
				}
			}
		}
	}

	/// <summary>
	/// Stores a price string that the store reported for a product code.
	/// ProductMain.getIAPStoreIndex turns the item index into a slot in the price table for the
	/// current buildLocal, and -1 means the item has no slot there and is skipped.
	/// </summary>
	public virtual void setItemPrice(string itemCode, string itemPrice)
	{
		for(int i = 0; i < ItemCode.Length; i++)
		{
			if(ItemCode[i] == itemCode)
			{
				int price_idx = ProductMain.getIAPStoreIndex(i);
				if(price_idx != -1)
				{
					LevelData.IAP_Item_PRICE[(int)ConstInstance.buildLocal][price_idx] = itemPrice;
					// Set only when at least one price has been written.
					ConstInstance.initIAPItemPrice = true;
				}
			}
		}
	}
	
	//When starting
	public virtual void setItemStatus(int itemIdx)
	{
		ConstInstance.itemStatus[itemIdx] = 1;
		StartCoroutine(RestoreWork(itemIdx));
		
	}
		
	//Runtime
	public virtual void setItemStatus(int itemIndex, bool isPurchased)
	{ 
		ConstInstance.itemStatus[itemIndex] = (!isPurchased)?0:1;
		if(isPurchased)
		{
			ConstInstance.itemStatus[Item_Idx_RemoveAds] = 1;
		}
	}

	public virtual bool getItemStatus(int itemIdx)
	{ 
		// Only the value 1 counts as owned; any other stored value reads as false.
		return (ConstInstance.itemStatus[itemIdx] == 1);
	}

	/// <summary>
	/// True as soon as any slot of ConstInstance.itemStatus holds 1. An empty or all-zero status
	/// array gives false.
	/// </summary>
	public virtual bool hasBuyIap()
	{
		bool result = false;
		for(int i = 0; i < ConstInstance.itemStatus.Length; i++)
		{
			if(ConstInstance.itemStatus[i] == 1) return true;
		}
		return result;
	}
	
	/// <summary>
	/// Marks as owned every item whose code appears in itemCode, skipping slots that are already
	/// owned. It runs no RestoreWork, so item effects are not re-applied here.
	/// </summary>
	public virtual void restore(string[] itemCode)
	{ 
		for(int i = 0; i < itemCode.Length; i++)
		{
			for(int p = 0; p < ItemCode.Length; p++)
			{
				if(ConstInstance.itemStatus[p] == 1)
				{ 
					continue;
				}
				
				if(ItemCode[p] == itemCode[i])
				{ 
					ConstInstance.itemStatus[p] = 1;
				}
			}
		}
		
		// Any non-empty list, even one whose codes matched nothing, marks RemoveAds as owned and
		// saves. An empty list leaves the state untouched and writes nothing.
		if(itemCode.Length > 0)
		{
			ConstInstance.itemStatus[Item_Idx_RemoveAds] = 1;
			ConstInstance.purchaseProductData = 1;
			ConstInstance.storeData(StoreDataType.Product, true);
			ConstInstance.writeFile();
		}
	}
	
	/// <summary>
	/// Returns 0 when _idx is at or past the end of the table. Example: the 4-entry table with _idx
	/// 7 gives 0.
	/// </summary>
	public virtual int getIapCoin(int _idx)
	{
		return (_idx < iapAddCoinList.Length)?iapAddCoinList[_idx]:0;
	}

	/// <summary>
	/// Picks the smallest of the four gold packs whose coin amount covers needCoin. Example with
	/// {100, 220, 600, 1500}: 200 fails against 100 and fits 220, giving Item_Idx_Gold1 + 1 = 2. A
	/// need of 2000 fits none and falls back to Gold4 (4).
	/// </summary>
	public virtual int getNeedCoinIndex(int needCoin)
	{
		int coinIndex = -1;
		for(int i = 0; i < 4; i++)
		{
			if(needCoin <= iapAddCoinList[i])
			{
				coinIndex = Item_Idx_Gold1 + i;
				break;
			}
		}

		if(coinIndex == -1) coinIndex = Item_Idx_Gold1 + 3;
		return coinIndex;
	}

	/// <summary>
	/// Returns 0 when _idx is at or past the end of the table, like getIapCoin.
	/// </summary>
	public virtual int getIapCash(int _idx)
	{
		return (_idx < iapAddCashList.Length)?iapAddCashList[_idx]:0;
	}

	/// <summary>
	/// Compares against iapAddCashList entries 2 and 3, the amounts for Coin1 and Coin2. Example
	/// with the VELNENO table: 200000 fails against 150000, fits 320000 and gives 10 + 1 = 11.
	/// Anything above 320000 also falls back to Coin2 (11).
	/// </summary>
	public virtual int getNeedCashIndex(int needCash)
	{
		int cashIndex = -1;
		for(int i = 0; i < 2; i++)
		{
			if(needCash <= iapAddCashList[i + 2])
			{
				cashIndex = Item_VELNENO_Coin1 + i;
				break;
			}
		}
		
		if(cashIndex == -1) cashIndex = Item_VELNENO_Coin1 + 1;
		return cashIndex;
	}
	#endregion
	
	#region IAB
	/// <summary>
	/// Only the TStore, LG and KT channels register an app ID with their in-app manager; every
	/// other channel does nothing here.
	/// </summary>
	public virtual void setIAPKey()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				break;
			case OperatorChannel.Amazon:
				break;
			case OperatorChannel.TStore:
				TStoreInAppManager.Instance.setAppID(ConstInstance.AppID_TStore);				
				break;
			case OperatorChannel.LG:
				LGInAppManager.Instance.setAppID(ConstInstance.AppID_LG);
				break;
			case OperatorChannel.KT:
				KTInAppManager.Instance.setAppID(ConstInstance.AppID_KT);
				break;
			case OperatorChannel.VELNENO_CM:
				break;
			case OperatorChannel.VELNENO_MM:
				break;
			case OperatorChannel.VELNENO_CT:
				break;
			case OperatorChannel.VELNENO_CU:

				break;
			case OperatorChannel.VELNENO_Union:
				break;
			case OperatorChannel.VELNENO_Union_CM:
				break;
			case OperatorChannel.VELNENO_Union_Mix:
				break;
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
				break;
			case OperatorChannel.VELNENO_Union_CM_One:
				break;
		}
	}

	/// <summary>
	/// Initializes billing for the current channel and waits for that manager's init coroutine to
	/// finish. Channels without a case body need no setup here and finish at once.
	/// </summary>
	public virtual IEnumerator doInit()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				//Checks to see if there is GooglePlay in the Device for processing IABBilling or not
				yield return StartCoroutine(MyGoogleIABEventListener.Instance.IABInit());
				break;
			case OperatorChannel.Amazon:
				yield return StartCoroutine(MyAmazonIAPEventListener.Instance.IABInit(ItemCode));
				break;
			case OperatorChannel.TStore:

				break;
			case OperatorChannel.LG:

				break;
			case OperatorChannel.KT:

				break;
			case OperatorChannel.VELNENO_CM:

				break;
			case OperatorChannel.VELNENO_MM:
				yield return StartCoroutine(MMBillingAndroidManager.Instance.IABInit());
				break;
			case OperatorChannel.VELNENO_CT:

				break;
			case OperatorChannel.VELNENO_CU:

				break;
			case OperatorChannel.VELNENO_Union:
			// All five Union channels share the Union manager.
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
			{
				yield return StartCoroutine(UnionBillingAndroidManager.Instance.IABInit());
			}
				break;
		}		
	}

	/// <summary>
	/// Channels with no status to wait on (VELNENO_CM, CT, CU) and any channel not listed report
	/// the check as done.
	/// </summary>
	public virtual bool isBillingSupportedCheckDone()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isBillingSupportedCheckDone;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isBillingSupportedCheckDone;
			case OperatorChannel.TStore:
				return TStoreAndroidManager.Instance.isBillingSupportedCheckDone;
			case OperatorChannel.LG:
				return LGAndroidManager.Instance.isBillingSupportedCheckDone;
			case OperatorChannel.KT:
				return KTAndroidManager.Instance.isBillingSupportedCheckDone;
			case OperatorChannel.VELNENO_CM:
				return true;
			case OperatorChannel.VELNENO_MM:
				return MMBillingAndroidManager.Instance.isBillingSupportedCheckDone;
			case OperatorChannel.VELNENO_CT:
				return true;
			case OperatorChannel.VELNENO_CU:
				return true;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return UnionBillingAndroidManager.Instance.isBillingSupportedCheckDone;
		}
		
		return true;
	}

	/// <summary>
	/// Unlike the done check above, a channel not listed here reports billing as unsupported.
	/// </summary>
	public virtual bool isBillingSupported()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isBillingSupported;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isBillingSupported;
			case OperatorChannel.TStore:
				return TStoreAndroidManager.Instance.isBillingSupported;
			case OperatorChannel.LG:
				return LGAndroidManager.Instance.isBillingSupported;
			case OperatorChannel.KT:
				return KTAndroidManager.Instance.isBillingSupported;
			case OperatorChannel.VELNENO_CM:
				return true;
			case OperatorChannel.VELNENO_MM:
				return MMBillingAndroidManager.Instance.isBillingSupported;
			case OperatorChannel.VELNENO_CT:
				return true;
			case OperatorChannel.VELNENO_CU:
				return true;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return UnionBillingAndroidManager.Instance.isBillingSupported;
		}
		
		return false;
	}
	
	/// <summary>
	/// Starts the store purchase for the product code at ItemCode[index] and waits for that
	/// coroutine to finish. The index must be inside ItemCode, which has 8 entries outside the
	/// VELNENO tables. The status methods below read results from the same manager this call uses.
	/// </summary>
	public virtual IEnumerator doItemPurchase(int index)
	{
		if(Application.isDebugBuild) Debug.Log("doItemPurchase:" + index);
		
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				// The AndroidMarket listener is unpaused only for the length of the purchase and
				// paused again after it returns.
				MyGoogleIABEventListener.Instance.setPaused(false);
				yield return StartCoroutine(MyGoogleIABEventListener.Instance.purchaseProduct(ItemCode[index], true));
				
				MyGoogleIABEventListener.Instance.setPaused(true);
				break;
			case OperatorChannel.Amazon:
				yield return StartCoroutine(MyAmazonIAPEventListener.Instance.purchaseProduct(ItemCode[index], true));
				break;
			case OperatorChannel.TStore:
				// TStore and LG take extra arguments, passed as empty strings.
				yield return StartCoroutine(TStoreInAppManager.Instance.PopPurchaseDlg(ItemCode[index], String.Empty, String.Empty, String.Empty));
				break;
			case OperatorChannel.LG:
				yield return StartCoroutine(LGInAppManager.Instance.PopPurchaseDlg(ItemCode[index], String.Empty, String.Empty));
				break;
			case OperatorChannel.KT:
				yield return StartCoroutine(KTInAppManager.Instance.PopPurchaseDlg(ItemCode[index]));
				break;
			case OperatorChannel.VELNENO_CM:
				yield return StartCoroutine(CMBillingAndroidManager.Instance.Billing(ItemCode[index], true));
				break;
			case OperatorChannel.VELNENO_MM:
				yield return StartCoroutine(MMBillingAndroidManager.Instance.Billing(ItemCode[index]));
				break;
			case OperatorChannel.VELNENO_CT:
				yield return StartCoroutine(CTBillingAndroidManager.Instance.Billing(ItemCode[index]));
				break;
			case OperatorChannel.VELNENO_CU:
				yield return StartCoroutine(CUBillingAndroidManager.Instance.Billing(ItemCode[index]));
				break;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
			{
				yield return StartCoroutine(UnionBillingAndroidManager.Instance.Billing(ItemCode[index]));
			}
				break;
		}		
	}
	
	//-------------------------- 과금처리체크--------------------
	public virtual bool isPurchaseCheckDone()
	{
		// Reads whether the running purchase has finished, from the manager that doItemPurchase
		// used. A channel not listed counts as done.
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isPurchaseCheckDone;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isPurchaseCheckDone;
			case OperatorChannel.TStore:
				return TStoreAndroidManager.Instance.isPurchaseCheckDone;
			case OperatorChannel.LG:
				return LGAndroidManager.Instance.isPurchaseCheckDone;
			case OperatorChannel.KT:
				return KTAndroidManager.Instance.isPurchaseCheckDone;
			case OperatorChannel.VELNENO_CM:
				return CMBillingAndroidManager.Instance.isPurchaseCheckDone;
			case OperatorChannel.VELNENO_MM:
				return MMBillingAndroidManager.Instance.isPurchaseCheckDone;
			case OperatorChannel.VELNENO_CT:
				return CTBillingAndroidManager.Instance.isPurchaseCheckDone;	
			case OperatorChannel.VELNENO_CU:
				return CUBillingAndroidManager.Instance.isPurchaseCheckDone;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
			{
				// For Union channels, doFlurryLog runs on every call, before the done flag is
				// read.
				doFlurryLog();
				return UnionBillingAndroidManager.Instance.isPurchaseCheckDone;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Success flag from the same manager; a channel not listed reports failure.
	/// </summary>
	public virtual bool isPurchaseSucceeded()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isPurchaseSucceeded;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isPurchaseSucceeded;
			case OperatorChannel.TStore:
				return TStoreAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.LG:
				return LGAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.KT:
				return KTAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.VELNENO_CM:
				return CMBillingAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.VELNENO_MM:
				return MMBillingAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.VELNENO_CT:
				return CTBillingAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.VELNENO_CU:
				return CUBillingAndroidManager.Instance.isPurchaseSucceeded;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return UnionBillingAndroidManager.Instance.isPurchaseSucceeded;
		}
		
		return false;
	}
	
	/// <summary>
	/// The first five channels expose no cancel state and always report false.
	/// </summary>
	public virtual bool isPurchaseCancel()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return false;
			case OperatorChannel.Amazon:
				return false;
			case OperatorChannel.TStore:
				return false;
			case OperatorChannel.LG:
				return false;
			case OperatorChannel.KT:
				return false;
			case OperatorChannel.VELNENO_CM:
				return CMBillingAndroidManager.Instance.isPurchaseCanceled;
			case OperatorChannel.VELNENO_MM:
				return MMBillingAndroidManager.Instance.isPurchaseCanceled;
			case OperatorChannel.VELNENO_CT:
				return CTBillingAndroidManager.Instance.isPurchaseCanceled;
			case OperatorChannel.VELNENO_CU:
				return CUBillingAndroidManager.Instance.isPurchaseCanceled;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return UnionBillingAndroidManager.Instance.isPurchaseCanceled;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only the VELNENO channels return a billing result string; the others return String.Empty.
	/// </summary>
	public virtual string getPurchaseResult()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return String.Empty;
			case OperatorChannel.Amazon:
				return String.Empty;
			case OperatorChannel.TStore:
				return String.Empty;
			case OperatorChannel.LG:
				return String.Empty;
			case OperatorChannel.KT:
				return String.Empty;
			case OperatorChannel.VELNENO_CM:
				return CMBillingAndroidManager.Instance.getBillingResult();
			case OperatorChannel.VELNENO_MM:
				return MMBillingAndroidManager.Instance.getBillingResult();
			case OperatorChannel.VELNENO_CT:
				return CTBillingAndroidManager.Instance.getBillingResult();
			case OperatorChannel.VELNENO_CU:
				return CUBillingAndroidManager.Instance.getBillingResult();
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return UnionBillingAndroidManager.Instance.getBillingResult();
		}
		
		return String.Empty;
	}
	
	//-------------------------- 과금실패처리로그 --------------------
	public virtual void doFlurryLog()
	{
		// Sends an "IAPFail" event only for VELNENO builds, and only when the purchase is neither
		// successful nor canceled. The event carries the channel enum's name and the manager's
		// result string.
		if(ConstInstance.useVELNENO_IAP && !isPurchaseSucceeded() && !isPurchaseCancel())
		FlurryUtil.VELNENOEventLog ("IAPFail", (ConstInstance.operatorChannel+"")+String.Empty,
		                        getPurchaseResult());
	}

	/// <summary>
	/// Only AndroidMarket runs a consume call; for every other channel this coroutine finishes at
	/// once.
	/// </summary>
	public virtual IEnumerator doItemConsumeProduct(int index)
	{
		if(Application.isDebugBuild) Debug.Log("doItemConsumeProduct:" + index);
		
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				yield return StartCoroutine(MyGoogleIABEventListener.Instance.consumeProduct(ItemCode[index], true));
				break;
			case OperatorChannel.Amazon:
				break;
			case OperatorChannel.TStore:
				break;
			case OperatorChannel.LG:
				break;
			case OperatorChannel.KT:
				break;
			case OperatorChannel.VELNENO_CM:
				break;
			case OperatorChannel.VELNENO_MM:
				break;
			case OperatorChannel.VELNENO_CT:
				break;
			case OperatorChannel.VELNENO_CU:
				break;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
			break;
		}
	}
	
	/// <summary>
	/// Channels without a consume step always report the check as done.
	/// </summary>
	public virtual bool isConsumeProductCheckDone()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isConsumeProductCheckDone;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isConsumeProductCheckDone;
			case OperatorChannel.TStore:
				return true;
			case OperatorChannel.LG:
				return true;
			case OperatorChannel.KT:
				return true;
			case OperatorChannel.VELNENO_CM:
				return true;
			case OperatorChannel.VELNENO_MM:
				return true;
			case OperatorChannel.VELNENO_CT:
				return true;
			case OperatorChannel.VELNENO_CU:
				return true;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return true;
		}
		
		return true;
	}
	
	/// <summary>
	/// Only AndroidMarket and Amazon can report a successful consume; every other channel returns
	/// false.
	/// </summary>
	public virtual bool isConsumeProductSucceeded()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isConsumeProductSucceeded;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isConsumeProductSucceeded;
			case OperatorChannel.TStore:
				return false;
			case OperatorChannel.LG:
				return false;
			case OperatorChannel.KT:
				return false;
			case OperatorChannel.VELNENO_CM:
				return false;
			case OperatorChannel.VELNENO_MM:
				return false;
			case OperatorChannel.VELNENO_CT:
				return false;
			case OperatorChannel.VELNENO_CU:
				return false;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// Asks the channel's store for owned items and marks them as owned. For TStore, LG and KT, the
	/// returned product ids go to handleRestore only when that manager reports success. The saved
	/// state is written at the end for every channel, including those that fetch nothing.
	/// </summary>
	public virtual IEnumerator doItemRestore()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:

				// Both branches pass the full ItemCode table to queryInventory.
				if(ConstInstance.buildLocal == Local.ko_KR) yield return StartCoroutine(MyGoogleIABEventListener.Instance.queryInventory(ItemCode));				
				else yield return StartCoroutine(MyGoogleIABEventListener.Instance.queryInventory(ItemCode));
				break;
			case OperatorChannel.Amazon:
				yield return StartCoroutine(MyAmazonIAPEventListener.Instance.getPurchaseUpdates(true));
				break;
			case OperatorChannel.TStore:
				yield return StartCoroutine(TStoreInAppManager.Instance.SendItemWholeAuth());
				if(isRestoreSucceeded()) handleRestore(TStoreAndroidManager.Instance.getProductIds());
				break;
			case OperatorChannel.LG:
				yield return StartCoroutine(LGInAppManager.Instance.SendItemWholeAuth());
				if(isRestoreSucceeded()) handleRestore(LGAndroidManager.Instance.getProductIds());
				break;
			case OperatorChannel.KT:
				yield return StartCoroutine(KTInAppManager.Instance.SendItemWholeAuth());
				if(isRestoreSucceeded()) handleRestore(KTAndroidManager.Instance.getProductIds());
				break;
			case OperatorChannel.VELNENO_CM:
				break;
			case OperatorChannel.VELNENO_MM:
				break;
			case OperatorChannel.VELNENO_CT:
				break;
			case OperatorChannel.VELNENO_CU:
				break;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
			break;
		}
		ConstInstance.storeData(StoreDataType.Product, true);
		ConstInstance.writeFile();
	}	
	
	/// <summary>
	/// A null list is ignored. Each id goes through setItemStatus with restore set to true, so
	/// every matching item is marked as owned, marks RemoveAds as owned, and starts RestoreWork.
	/// </summary>
	public virtual void handleRestore(string[] productIds)
	{ 
		if(productIds != null) 
		{
			for(int i = 0; i < productIds.Length; i++) instance.setItemStatus(productIds[i],true,true);
		}
	}
	
	/// <summary>
	/// Only AndroidMarket and Amazon have a restore state to wait on; every other channel counts as
	/// done.
	/// </summary>
	public virtual bool isRestoreCheckDone()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isRestoreCheckDone;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isRestoreCheckDone;
			case OperatorChannel.TStore:
				return true;
			case OperatorChannel.LG:
				return true;
			case OperatorChannel.KT:
				return true;
			case OperatorChannel.VELNENO_CM:
				return true;
			case OperatorChannel.VELNENO_MM:
				return true;
			case OperatorChannel.VELNENO_CT:
				return true;
			case OperatorChannel.VELNENO_CU:
				return true;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return true;
		}
		
		return true;
	}
	
	/// <summary>
	/// TStore, LG and KT read the flag that doItemRestore checks before it calls handleRestore. The
	/// VELNENO channels always report false.
	/// </summary>
	public virtual bool isRestoreSucceeded()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return MyGoogleIABEventListener.Instance.isRestoreSucceeded;
			case OperatorChannel.Amazon:
				return MyAmazonIAPEventListener.Instance.isRestoreSucceeded;
			case OperatorChannel.TStore:
				return TStoreAndroidManager.Instance.isRestoreSucceeded;
			case OperatorChannel.LG:
				return LGAndroidManager.Instance.isRestoreSucceeded;
			case OperatorChannel.KT:
				return KTAndroidManager.Instance.isRestoreSucceeded;
			case OperatorChannel.VELNENO_CM:
				return false;
			case OperatorChannel.VELNENO_MM:
				return false;
			case OperatorChannel.VELNENO_CT:
				return false;
			case OperatorChannel.VELNENO_CU:
				return false;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				return false;
		}
		
		return false;
	}

	/// <summary>
	/// Only AndroidMarket has a billing service to stop.
	/// </summary>
	public virtual void stopBillingService()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				MyGoogleIABEventListener.Instance.stopBillingService();
				break;
			case OperatorChannel.Amazon:
				break;
			case OperatorChannel.TStore:
				break;
			case OperatorChannel.LG:
				break;
			case OperatorChannel.KT:
				break;
			case OperatorChannel.VELNENO_CM:
				break;
			case OperatorChannel.VELNENO_MM:
				break;
			case OperatorChannel.VELNENO_CT:
				break;
			case OperatorChannel.VELNENO_CU:
				break;
			case OperatorChannel.VELNENO_Union:
			case OperatorChannel.VELNENO_Union_CM:
			case OperatorChannel.VELNENO_Union_Mix:
			case OperatorChannel.VELNENO_Union_CM_BaiDu:
			case OperatorChannel.VELNENO_Union_CM_One:
				break;
		}
	}
	#endregion
	
	#region Item Implementations
	//--------------------------------------------------------------------
	
	public virtual void PurchaseWork(int itemIndex)
	{
		switch(itemIndex)
		{
			case 0://Item_Idx_RemoveAds:
				ConstInstance.isBetaVersion = false;
				break;
			case 1://Item_Idx_Gold1:
			case 2://Item_Idx_Gold2:
			case 3://Item_Idx_Gold3:
			case 4://Item_Idx_Gold4:
				// Subtracting Item_Idx_Gold1 turns the item index into the coin table offset, 0 to
				// 3.
				ConstInstance.updatePlayerCoin(getIapCoin(itemIndex - Item_Idx_Gold1));
				break;
			case 5://Item_Idx_VIP:
				ConstInstance.playerInfo.vipPack = true;
				ConstInstance.storeData(StoreDataType.PlayerInfo, true);
				ConstInstance.getVIPItems();
				ConstInstance.checkSpecialArchievements();
				break;
			case 6://Item_Idx_FreeAmmo:
				ConstInstance.playerInfo.freeBullet	= true;
				ConstInstance.playerInfo.freeGrenade = true;
				ConstInstance.storeData(StoreDataType.PlayerInfo, true);
				ConstInstance.updateFreeAmmo();
				 
				break;
			case 7://Item_Idx_UnlockAllStages:
				ConstInstance.playerInfo.unlockAllStages = true;
				ConstInstance.storeData(StoreDataType.PlayerInfo, true);
				
				ConstInstance.UnlockAllStage();
				break;
			case 8://Item_VELNENO_Rookie
			case 9://Item_VELNENO_FirstBuy
				// Both grants use the same item index: the coin offset counts from Gold1 and the
				// cash offset counts from Rookie. Example: FirstBuy (9) reads coin entry 8 and
				// cash entry 1.
				ConstInstance.updatePlayerCoin(getIapCoin(itemIndex - Item_Idx_Gold1));
				ConstInstance.updatePlayerCash(getIapCash(itemIndex - Item_VELNENO_Rookie));
				break;
			case 10://Item_VELNENO_Coin1
			case 11://Item_VELNENO_Coin2
				ConstInstance.updatePlayerCash(getIapCash(itemIndex - Item_VELNENO_Rookie));
				break;
			default:
				// An unknown index returns before the ad flag, ownership and saving below, so
				// nothing is recorded.
				if(Application.isDebugBuild) Debug.LogError("IAPData PurchaseWork -  index is out of bound  = " + itemIndex);
				return;
				
		}
		
		
		//구글플레이에 모든 Native AD제거 정책으로 인해 Interstitial AD 만 제거 //
		if(ConstInstance.useAdMob) AdMobViewer.isShowAds = false;		
		
		// setItemStatus(int, bool) also marks RemoveAds as owned. storeData and then
		// writeFile(true) save the product state after the flags are set.
		ConstInstance.purchaseProductData = 1;
		setItemStatus(itemIndex, true);
		
		ConstInstance.storeData(StoreDataType.Product, true);
		ConstInstance.writeFile(true);
	}

	/// <summary>
	/// Re-applies a lasting item's effect for an item that is already owned. It changes neither
	/// itemStatus nor the saved file; callers set the status before they start it.
	/// </summary>
	public virtual IEnumerator RestoreWork(int itemIndex)
	{
		switch(itemIndex)
		{
			case 0://Item_Idx_RemoveAds:
				ConstInstance.isBetaVersion = false;
				break;
			case 1://Item_Idx_Gold1:
			case 2://Item_Idx_Gold2:
			case 3://Item_Idx_Gold3:
			case 4://Item_Idx_Gold4:
				// Restored gold packs are consumed through doItemConsumeProduct instead of adding
				// coins again. Only AndroidMarket does any consume work.
				yield return StartCoroutine(instance.doItemConsumeProduct(itemIndex));
				break;
			case 5://Item_Idx_VIP:
				ConstInstance.playerInfo.vipPack = true;
				ConstInstance.storeData(StoreDataType.PlayerInfo, true);
				
				ConstInstance.getVIPItems();				
				ConstInstance.checkSpecialArchievements();
				break;
			case 6://Item_Idx_FreeAmmo:
				ConstInstance.playerInfo.freeBullet	= true;
				ConstInstance.playerInfo.freeGrenade = true;
				ConstInstance.storeData(StoreDataType.PlayerInfo, true);
				ConstInstance.updateFreeAmmo();
				 
				break;
			case 7://Item_Idx_UnlockAllStages:
				ConstInstance.playerInfo.unlockAllStages = true;
				ConstInstance.storeData(StoreDataType.PlayerInfo, true);
				
				ConstInstance.UnlockAllStage();
				break;
			case 8://Item_VELNENO_Rookie
			case 9://Item_VELNENO_FirstBuy	
			case 10://Item_VELNENO_Coin1
			case 11://Item_VELNENO_Coin2
				// The four VELNENO packs have no lasting effect to restore, but they still reach
				// the ad flag below.
				break;
			default:
				if(Application.isDebugBuild) Debug.LogError("IAPData RestoreWork -  index is out of bound  = " + itemIndex);
				// An unknown index ends the coroutine before the ad flag and purchaseProductData
				// are touched.
				yield break;
				
		}
		
		
		//구글플레이에 모든 Native AD제거 정책으로 인해 Interstitial AD 만 제거 //
		if(ConstInstance.useAdMob) AdMobViewer.isShowAds = false;		
		
		ConstInstance.purchaseProductData = 1;
	}
	
	/// <summary>
	/// Fixed numbers for four channels, with 5 for every other channel, Amazon and all VELNENO
	/// channels included.
	/// </summary>
	public virtual int getMarketID()
	{
		switch(ConstInstance.operatorChannel)
		{
			case OperatorChannel.AndroidMarket:
				return 0;
			case OperatorChannel.TStore:
				return 1;
			case OperatorChannel.LG:
				return 2;
			case OperatorChannel.KT:
				return 3;
		}
		
		return 5;
	}
	
	/// <summary>
	/// Indexes consumableItem directly, so itemIndex must be between 0 and 7.
	/// </summary>
	public virtual bool isConsumable(int itemIndex)
	{
		return (consumableItem[itemIndex] == 1);
	}
	#endregion
}
