// Stand-ins for the store channels this build switches off (ConstInstance's flags): the Amazon
// in-app plug-in (AmazonIAP, AmazonIAPManager), the Korean stores' plug-ins (TStore, LG, KT
// InAppManager and AndroidManager), the Chinese carrier billing managers (CM, MM, CT, CU, Union)
// and the offer walls (PaladinJin, Yijifen, Tapjoy, TNK). They compile and answer as a store
// that is not there: billing not supported, every purchase unpaid, nothing to restore, no money.
using System;
using System.Collections;
using System.Collections.Generic;

public class AmazonReceipt
{
    public string sku;
}

public static class AmazonIAP
{
    public static void initiateItemDataRequest(string[] skus) => AmazonIAPManager.itemDataRequestFailedEvent?.Invoke();
    public static void initiatePurchaseRequest(string sku) => AmazonIAPManager.purchaseFailedEvent?.Invoke("not paid");
    public static void initiatePurchaseUpdatesRequest() => AmazonIAPManager.purchaseUpdatesRequestFailedEvent?.Invoke();
}

public static class AmazonIAPManager
{
    public static Action<List<string>, List<string>> itemDataRequestFinishedEvent;
    public static Action itemDataRequestFailedEvent;
    public static Action<AmazonReceipt> purchaseSuccessfulEvent;
    public static Action<string> purchaseFailedEvent;
    public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
    public static Action purchaseUpdatesRequestFailedEvent;
}

/// <summary>The dialog side of a Korean store: its calls end at once, with the answer in the matching AndroidManager.</summary>
public abstract class KoreanInAppManager
{
    protected abstract KoreanAndroidManager Answers { get; }
    public void setAppID(string appID) { }

    protected IEnumerator unpaid()
    {
        Answers.isPurchaseCheckDone = true;
        Answers.isPurchaseSucceeded = false;
        yield break;
    }

    public IEnumerator SendItemWholeAuth()
    {
        Answers.isRestoreSucceeded = false;
        yield break;
    }
}

public abstract class KoreanAndroidManager
{
    public bool isBillingSupportedCheckDone = true;
    public bool isBillingSupported;
    public bool isPurchaseCheckDone;
    public bool isPurchaseSucceeded;
    public bool isRestoreSucceeded;
    public string[] getProductIds() => new string[0];
}

public class TStoreAndroidManager : KoreanAndroidManager { public static readonly TStoreAndroidManager Instance = new TStoreAndroidManager(); }
public class LGAndroidManager : KoreanAndroidManager { public static readonly LGAndroidManager Instance = new LGAndroidManager(); }
public class KTAndroidManager : KoreanAndroidManager { public static readonly KTAndroidManager Instance = new KTAndroidManager(); }

public class TStoreInAppManager : KoreanInAppManager
{
    public static readonly TStoreInAppManager Instance = new TStoreInAppManager();
    protected override KoreanAndroidManager Answers => TStoreAndroidManager.Instance;
    public IEnumerator PopPurchaseDlg(string productId, string a, string b, string c) => unpaid();
}

public class LGInAppManager : KoreanInAppManager
{
    public static readonly LGInAppManager Instance = new LGInAppManager();
    protected override KoreanAndroidManager Answers => LGAndroidManager.Instance;
    public IEnumerator PopPurchaseDlg(string productId, string a, string b) => unpaid();
}

public class KTInAppManager : KoreanInAppManager
{
    public static readonly KTInAppManager Instance = new KTInAppManager();
    protected override KoreanAndroidManager Answers => KTAndroidManager.Instance;
    public IEnumerator PopPurchaseDlg(string productId) => unpaid();
}

/// <summary>A carrier billing SDK: no carrier here, so every bill ends at once unpaid.</summary>
public abstract class CarrierBillingManager
{
    public bool isBillingSupportedCheckDone = true;
    public bool isBillingSupported;
    public bool isPurchaseCheckDone;
    public bool isPurchaseSucceeded;
    public bool isPurchaseCanceled;
    string billingResult = "";

    public IEnumerator Billing(string code)
    {
        isPurchaseCheckDone = true;
        isPurchaseSucceeded = false;
        isPurchaseCanceled = false;
        billingResult = "not paid";
        yield break;
    }

    public IEnumerator IABInit()
    {
        isBillingSupportedCheckDone = true;
        isBillingSupported = false;
        yield break;
    }

    public string getBillingResult() => billingResult;
}

public class CMBillingAndroidManager : CarrierBillingManager
{
    public static readonly CMBillingAndroidManager Instance = new CMBillingAndroidManager();
    public IEnumerator Billing(string code, bool repeated) => Billing(code);
}

public class MMBillingAndroidManager : CarrierBillingManager { public static readonly MMBillingAndroidManager Instance = new MMBillingAndroidManager(); }
public class CTBillingAndroidManager : CarrierBillingManager { public static readonly CTBillingAndroidManager Instance = new CTBillingAndroidManager(); }
public class CUBillingAndroidManager : CarrierBillingManager { public static readonly CUBillingAndroidManager Instance = new CUBillingAndroidManager(); }
public class UnionBillingAndroidManager : CarrierBillingManager { public static readonly UnionBillingAndroidManager Instance = new UnionBillingAndroidManager(); }

/// <summary>The Union SDK's platform calls (the Baidu channel's pause screen).</summary>
public class UnionBillingAndroid
{
    public static readonly UnionBillingAndroid Instance = new UnionBillingAndroid();
    public void DKPlatformGamePause() { }
}

// Offer walls: money earned there would be announced by getUpdateMoneyEvent; none is earned here.
public static class PaladinJinAndroidManager { public static event Action getUpdateMoneyEvent { add { } remove { } } }
public static class YijifenAndroidManager { public static event Action getUpdateMoneyEvent { add { } remove { } } }
public static class TapjoyAndroidManager { public static event Action getUpdateMoneyEvent { add { } remove { } } }
public static class TNKAndroidManager { public static event Action getUpdateMoneyEvent { add { } remove { } } }
