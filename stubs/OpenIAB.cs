// Stand-in for the OpenIAB billing plug-in (OnePF). The billing service is not rebuilt: it answers
// unpaid. Only a SKU that a test's own call put in OpenIAB.paid can be bought; what is bought stays
// owned until consumed. Events are raised through OpenIABEventManager, as the plug-in does.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys;
        public string[] prefferedStoreNames, availableStoreNames;
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public string Sku { get; internal set; }
    }

    public class Inventory
    {
        readonly Dictionary<string, Purchase> purchases;

        internal Inventory(Dictionary<string, Purchase> owned)
        {
            purchases = new Dictionary<string, Purchase>(owned);
        }

        public Purchase GetPurchase(string sku)
        {
            return purchases.GetValueOrDefault(sku);
        }
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        public static readonly HashSet<string> paid = new HashSet<string>();
        public static readonly Dictionary<string, Purchase> owned = new Dictionary<string, Purchase>();
        public static readonly Dictionary<string, string> mappedSkus = new Dictionary<string, string>();

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            // storeName is ignored here, so each SKU has one store SKU; OpenIAB keeps a mapping
            // per store.
            mappedSkus[sku] = storeSku;
        }

        public static void init(Options options)
        {
            // options are ignored, and billingSupportedEvent fires at once inside init, while the
            // plug-in answers later through its event manager.
            OpenIABEventManager.billingSupportedEvent?.Invoke();
        }

        public static void queryInventory(string[] skus)
        {
            // The skus list is ignored: the inventory holds every owned purchase.
            OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory(owned));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!paid.Contains(sku))
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "unpaid: " + sku);
                return;
            }
            owned[sku] = new Purchase { Sku = sku };
            OpenIABEventManager.purchaseSucceededEvent?.Invoke(owned[sku]);
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (owned.Remove(purchase.Sku))
                OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
            else
                OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("not owned: " + purchase.Sku);
        }
    }
}
