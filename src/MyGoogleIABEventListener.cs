/*
 * Each call clears its done and succeeded flags, makes one plug-in call, and, when it waits, sets
 * the done flag true once waitAnswer returns, so after any wait the done flag reads true. IABInit
 * and queryInventory always wait, while purchaseProduct and consumeProduct wait only when
 * waitResult is set. The inventory query answers through the restore flags. Handlers are hooked up
 * in OnEnable and unhooked in OnDisable, and Instance is whichever listener ran Awake last.
 */
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

/// <summary>
/// The game's glue over the Google billing plug-in: starts each call, turns the plug-in's answers
/// into the flags IAPData polls, and runs until the answer is in. It grants nothing itself.
/// </summary>
[System.Serializable]
public class MyGoogleIABEventListener : MonoBehaviour
{
	public static MyGoogleIABEventListener Instance;
	/// <summary>
	/// Handed to GoogleIAB.init when billing starts.
	/// </summary>
	public string publicKey = "";
	public float answerTimeout = 30.0f;

	public bool isBillingSupportedCheckDone = false;
	public bool isBillingSupported = false;
	public bool isPurchaseCheckDone = false;
	public bool isPurchaseSucceeded = false;
	public bool isConsumeProductCheckDone = false;
	public bool isConsumeProductSucceeded = false;
	public bool isRestoreCheckDone = false;
	public bool isRestoreSucceeded = false;
	private bool isPaused = true;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void billingSupportedEvent()
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener billingSupportedEvent");
		isBillingSupported = true;
		isBillingSupportedCheckDone = true;
	}

	void billingNotSupportedEvent(string error)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener billingNotSupportedEvent: " + error);
		isBillingSupported = false;
		isBillingSupportedCheckDone = true;
	}

	/// <summary>The prices the store gives replace the table's; each purchase the store still holds is restored.</summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener queryInventorySucceededEvent: " + purchases.Count + " purchases");
		foreach (GoogleSkuInfo sku in skus)
			IAPData.instance.setItemPrice(sku.productId, sku.price);
		foreach (GooglePurchase purchase in purchases)
			IAPData.instance.setItemStatus(purchase.productId, true, true);
		// Success does not depend on the lists, so an answer with no purchases still marks the
		// restore as succeeded.
		isRestoreSucceeded = true;
		isRestoreCheckDone = true;
	}

	void queryInventoryFailedEvent(string error)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener queryInventoryFailedEvent: " + error);
		isRestoreSucceeded = false;
		isRestoreCheckDone = true;
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener purchaseSucceededEvent: " + purchase.productId);
		isPurchaseSucceeded = true;
		isPurchaseCheckDone = true;
	}

	void purchaseFailedEvent(string error)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener purchaseFailedEvent: " + error);
		isPurchaseSucceeded = false;
		isPurchaseCheckDone = true;
	}

	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener consumePurchaseSucceededEvent: " + purchase.productId);
		isConsumeProductSucceeded = true;
		isConsumeProductCheckDone = true;
	}

	void consumePurchaseFailedEvent(string error)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGoogleIABEventListener consumePurchaseFailedEvent: " + error);
		isConsumeProductSucceeded = false;
		isConsumeProductCheckDone = true;
	}

	/// <summary>Runs until the flag is set or the time runs out; an answer that never comes counts as a failure.</summary>
	IEnumerator waitAnswer(System.Func<bool> isDone)
	{
		// The count uses unscaled time so a wait still ends while timeScale is 0. If the flag is
		// already set, no frame passes.
		for (float waited = 0; !isDone() && waited < answerTimeout; waited += Time.unscaledDeltaTime)
			yield return null;
	}

	public virtual void setPaused(bool paused)
	{
		isPaused = paused;
	}

	public virtual IEnumerator IABInit()
	{
		// Cleared before the call so an answer left from an earlier call is not read as this
		// one's.
		isBillingSupportedCheckDone = false;
		isBillingSupported = false;
		GoogleIAB.init(publicKey);
		yield return StartCoroutine(waitAnswer(() => isBillingSupportedCheckDone));
		// Forced after the wait. Since supported was cleared above, a timeout ends with done true
		// and supported false.
		isBillingSupportedCheckDone = true;
	}

	public virtual IEnumerator purchaseProduct(string sku, bool waitResult)
	{
		isPurchaseCheckDone = false;
		isPurchaseSucceeded = false;
		GoogleIAB.purchaseProduct(sku);
		// Without waitResult the coroutine ends right after the call, and only the plug-in's
		// answer will set isPurchaseCheckDone for a caller polling it.
		if (waitResult)
		{
			yield return StartCoroutine(waitAnswer(() => isPurchaseCheckDone));
			isPurchaseCheckDone = true;
		}
	}

	public virtual IEnumerator consumeProduct(string sku, bool waitResult)
	{
		isConsumeProductCheckDone = false;
		isConsumeProductSucceeded = false;
		GoogleIAB.consumeProduct(sku);
		// As with purchaseProduct, without waitResult nothing here waits or forces the done flag.
		if (waitResult)
		{
			yield return StartCoroutine(waitAnswer(() => isConsumeProductCheckDone));
			isConsumeProductCheckDone = true;
		}
	}

	/// <summary>
	/// The answer updates item prices and owned items through queryInventorySucceededEvent before
	/// setting the restore flags.
	/// </summary>
	public virtual IEnumerator queryInventory(string[] skus)
	{
		isRestoreCheckDone = false;
		isRestoreSucceeded = false;
		GoogleIAB.queryInventory(skus);
		yield return StartCoroutine(waitAnswer(() => isRestoreCheckDone));
		isRestoreCheckDone = true;
	}

	public virtual void stopBillingService()
	{
		// Nothing here resets isBillingSupported, so it keeps its last value after the service is
		// unbound.
		GoogleIAB.unbindService();
	}
}
