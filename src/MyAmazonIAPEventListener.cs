/*
 * Every request follows one pattern: clear that request's done and succeeded flags, start one
 * Amazon request, then, when asked to, wait in waitAnswer until the matching handler sets the done
 * flag or answerTimeout runs out, and set the done flag itself afterwards. Because succeeded was
 * cleared first, a timeout leaves done true and succeeded false. The handlers are hooked up in
 * OnEnable and unhooked in OnDisable, so answers reach the flags only while the component is
 * enabled. Instance is whichever listener ran Awake last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's glue over the Amazon in-app plug-in, as MyGoogleIABEventListener is over Google's:
/// it turns the plug-in's answers into the flags IAPData polls and grants nothing itself.
/// </summary>
[System.Serializable]
public class MyAmazonIAPEventListener : MonoBehaviour
{
	public static MyAmazonIAPEventListener Instance;
	/// <summary>
	/// Seconds of unscaled time each wait may last before the caller is let go.
	/// </summary>
	public float answerTimeout = 30.0f;

	public bool isBillingSupportedCheckDone = false;
	public bool isBillingSupported = false;
	public bool isPurchaseCheckDone = false;
	public bool isPurchaseSucceeded = false;
	/// <summary>
	/// Starts true and nothing here clears it, since this listener makes no consume request, so a
	/// poll of the consume flags reads as done at once with succeeded false.
	/// </summary>
	public bool isConsumeProductCheckDone = true;
	public bool isConsumeProductSucceeded = false;
	public bool isRestoreCheckDone = false;
	public bool isRestoreSucceeded = false;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
	}

	void OnDisable()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
	}

	void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<string> availableSkus)
	{
		// Supported means at least one requested SKU is on sale. A request that comes back with
		// every SKU unavailable ends the same way as a failed one.
		isBillingSupported = availableSkus.Count > 0;
		isBillingSupportedCheckDone = true;
	}

	void itemDataRequestFailedEvent()
	{
		isBillingSupported = false;
		isBillingSupportedCheckDone = true;
	}

	void purchaseSuccessfulEvent(AmazonReceipt receipt)
	{
		isPurchaseSucceeded = true;
		isPurchaseCheckDone = true;
	}

	void purchaseFailedEvent(string reason)
	{
		if (Debug.isDebugBuild) Debug.Log("MyAmazonIAPEventListener purchaseFailedEvent: " + reason);
		isPurchaseSucceeded = false;
		isPurchaseCheckDone = true;
	}

	/// <summary>Each purchase the store still holds is restored.</summary>
	void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
	{
		foreach (AmazonReceipt receipt in receipts)
			IAPData.instance.setItemStatus(receipt.sku, true, true);
		// The restore succeeds even with an empty receipt list.
		isRestoreSucceeded = true;
		isRestoreCheckDone = true;
	}

	void purchaseUpdatesRequestFailedEvent()
	{
		isRestoreSucceeded = false;
		isRestoreCheckDone = true;
	}

	IEnumerator waitAnswer(System.Func<bool> isDone)
	{
		// Unscaled time keeps the count going while timeScale is 0. If the flag is already set, no
		// frame is waited.
		for (float waited = 0; !isDone() && waited < answerTimeout; waited += Time.unscaledDeltaTime)
			yield return null;
	}

	public virtual IEnumerator IABInit(string[] skus)
	{
		isBillingSupportedCheckDone = false;
		isBillingSupported = false;
		AmazonIAP.initiateItemDataRequest(skus);
		yield return StartCoroutine(waitAnswer(() => isBillingSupportedCheckDone));
		isBillingSupportedCheckDone = true;
	}

	public virtual IEnumerator purchaseProduct(string sku, bool waitResult)
	{
		isPurchaseCheckDone = false;
		isPurchaseSucceeded = false;
		AmazonIAP.initiatePurchaseRequest(sku);
		// Without waitResult the coroutine ends right after the request, and only the plug-in's
		// answer will set isPurchaseCheckDone for the caller polling it.
		if (waitResult)
		{
			yield return StartCoroutine(waitAnswer(() => isPurchaseCheckDone));
			isPurchaseCheckDone = true;
		}
	}

	public virtual IEnumerator getPurchaseUpdates(bool waitResult)
	{
		isRestoreCheckDone = false;
		isRestoreSucceeded = false;
		AmazonIAP.initiatePurchaseUpdatesRequest();
		if (waitResult)
		{
			yield return StartCoroutine(waitAnswer(() => isRestoreCheckDone));
			isRestoreCheckDone = true;
		}
	}
}
