// Stand-in for Google Play in-app billing under Prime31's names (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo). The service is not rebuilt: billing is supported, the inventory
// holds nothing, and every purchase answers unpaid. Only a test's own call (answerPaidForTests)
// makes a purchase answer paid; the host never sets it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public string orderId;
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;
    }

    public static class GoogleIAB
    {
        /// <summary>Set by a test in its own process: purchases then answer paid.</summary>
        public static bool answerPaidForTests;
        static readonly List<string> owned = new List<string>();

        public static void init(string publicKey) => GoogleIABManager.billingSupportedEvent?.Invoke();

        public static void queryInventory(string[] skus) =>
            GoogleIABManager.queryInventorySucceededEvent?.Invoke(
                owned.Where(skus.Contains).Select(sku => new GooglePurchase { productId = sku }).ToList(), new List<GoogleSkuInfo>());

        public static void purchaseProduct(string sku)
        {
            if (!answerPaidForTests)
            {
                GoogleIABManager.purchaseFailedEvent?.Invoke("not paid");
                return;
            }
            owned.Add(sku);
            GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku, orderId = "test-" + owned.Count });
        }

        public static void consumeProduct(string sku)
        {
            if (owned.Remove(sku))
                GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
            else
                GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku);
        }

        public static void unbindService() { }
    }

    public static class GoogleIABManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<GooglePurchase> purchaseSucceededEvent;
        public static Action<string> purchaseFailedEvent;
        public static Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }
}
