/*
 * Wraps the OpenIAB billing plugin for the Google store. Awake keeps the object across scene
 * loads. OnEnable and OnDisable add and remove a handler for each billing event, and Start maps
 * four SKUs and initializes the plugin. When billing is reported supported, the object is marked
 * initialized and an inventory query is sent. The result writes the RemoveAds and UnlockAll flags
 * to PlayerPrefs, hides the banner when either is owned, and consumes any owned coin packs.
 * PurchaseCall starts a purchase only after initialization, the purchase success handler grants
 * coins or flags by SKU, and the other handlers log and store a status text in _label.
 */
using System.Collections.Generic;
using OnePF;
using UnityEngine;

// Binds to the billing events
// Instantiate this object on your startup scene
public class InAppBtn : MonoBehaviour
{
		private const string SKU = "sku";

		public const string SKU_100_COINS  = "buy_100_coins";
		public const string SKU_250_COINS = "buy_250_coins";
		public const string SKU_UNLOCK_ALL  = "unlock_all";
		public const string SKU_REMOVE_ADS   = "remove_ads";

		/// <summary>
		/// Store key for the Google store, set in the Inspector and passed into the store options
		/// in Start.
		/// </summary>
		public string baseKey;

		/// <summary>
		/// Set only by the billing supported and not supported events; until one of them arrives,
		/// PurchaseCall does nothing.
		/// </summary>
		private bool _isInitialized = false;
		private Inventory _inventory = null;
		private string _label = string.Empty;

	void OnEnable()
    {
        // bind to all available events
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }


    void OnDisable()
    {
        // remove all bound events
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

		// Use this for initialization
		void Awake () {
			DontDestroyOnLoad (gameObject);

		}

		void Start () {

			// Each SKU is mapped to the same id for the Google store, so the ids sent to the store
			// are the constant values themselves.
			OpenIAB.mapSku(SKU_100_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_100_COINS);
			OpenIAB.mapSku(SKU_250_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_250_COINS);
			OpenIAB.mapSku(SKU_UNLOCK_ALL, OpenIAB_Android.STORE_GOOGLE, SKU_UNLOCK_ALL);
			OpenIAB.mapSku(SKU_REMOVE_ADS, OpenIAB_Android.STORE_GOOGLE, SKU_REMOVE_ADS);

			var key = baseKey; // public base 64 key

			var options = new Options();
			// checkInventory is off here; this class sends its own inventory query once billing is
			// reported supported.
			options.checkInventory = false;
			options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
			options.storeKeys = new Dictionary<string, string>{{OpenIAB_Android.STORE_GOOGLE, key}};
			options.prefferedStoreNames = new[]{OpenIAB_Android.STORE_GOOGLE};
			options.availableStoreNames = new[]{OpenIAB_Android.STORE_GOOGLE};
			options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

			OpenIAB.init(options);
		}

		public void PurchaseCall(string productType) {

			if(_isInitialized) {
				// A call made before billing is reported supported is dropped without any message,
				// so the press has no effect.
				OpenIAB.purchaseProduct(productType, string.Empty); // can add developer message to the end of this function
			}

		}
#region Raised Events
private void billingSupportedEvent() {
    _isInitialized = true;
    Debug.Log( "billingSupportedEvent" );
    // Only the unlock-all SKU is named in the query, but the handler below still reads the
    // remove-ads and coin purchases out of the inventory that comes back.
    OpenIAB.queryInventory( new []{SKU_UNLOCK_ALL });
}

private void billingNotSupportedEvent( string error ) {
    _isInitialized = false;
    Debug.Log( "billingNotSupportedEvent: " + error );
}

private void queryInventorySucceededEvent (Inventory inventory)
{
	Debug.Log( "queryInventorySucceededEvent: " + inventory );
	if(inventory != null) {
		_label = inventory.ToString();
		// see http://developer.android.com/reference/com/android/vending/billing/InAppBillingService.html#getSkuDetails
		_inventory = inventory;
		Purchase removeAdsPurchase = inventory.GetPurchase(SKU_REMOVE_ADS);
		bool removeAdsPurchased = removeAdsPurchase != null;

		Debug.Log ("User " + (removeAdsPurchased ? "HAS" : "HAS NOT") + " purchased premium pack");

		// Kill AdMobs
		if(removeAdsPurchased){
			PlayerPrefs.SetInt ("RemoveAds",1);
			PlayerPrefs.Save ();
			GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAdmobBanner();
		}
		else{
			PlayerPrefs.SetInt ("RemoveAds",0);
			PlayerPrefs.Save ();
		}

		Purchase allItemPurchase = inventory.GetPurchase(SKU_UNLOCK_ALL);
		bool allItempurchased = allItemPurchase != null;

		Debug.Log ("User " + (allItempurchased ? "HAS" : "HAS NOT") + " purchased pro");

		// Unlock-all implies no ads, so it sets both flags. When unlock-all is not owned,
		// RemoveAds is reset to 0 only if remove-ads was not found above, so owning remove-ads
		// alone leaves RemoveAds at 1 and UnlockAll at 0.
		if(allItempurchased){
			PlayerPrefs.SetInt("RemoveAds",1);
			PlayerPrefs.SetInt ("UnlockAll",1);
			PlayerPrefs.Save();
			GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAdmobBanner();
		}else{
			if(!removeAdsPurchased)
				PlayerPrefs.SetInt ("RemoveAds",0);
			PlayerPrefs.SetInt ("UnlockAll",0);
			PlayerPrefs.Save();
		}

		// Owned coin packs are consumed here so they can be bought again; coins are added only in
		// purchaseSucceededEvent.
		Purchase buy__100_coinsPurchase = inventory.GetPurchase(SKU_100_COINS );
		if(buy__100_coinsPurchase != null) OpenIAB.consumeProduct(inventory.GetPurchase(SKU_100_COINS));

		Purchase buy__250_coinsPurchase = inventory.GetPurchase(SKU_250_COINS );
		if(buy__250_coinsPurchase != null)	OpenIAB.consumeProduct(inventory.GetPurchase(SKU_250_COINS));

	}
}

private void queryInventoryFailedEvent (string error)
{
	Debug.Log( "queryInventoryFailedEvent: " + error );
	_label = error;
}

private void purchaseSucceededEvent (Purchase purchase)
{
	Debug.Log( "purchaseSucceededEvent: " + purchase );
	_label = "PURCHASED:" + purchase.ToString();

	// item number count add

	switch (purchase.Sku) {

	// Coin packs add to the stored total and are then consumed; for example, a Totalcoins of 40
	// becomes 140 with the 100 pack or 290 with the 250 pack.
	case "buy_100_coins":	// means if buy add 100 coins 
		PlayerPrefs.SetInt ("Totalcoins", PlayerPrefs.GetInt ("Totalcoins") + 100);
		OpenIAB.consumeProduct(purchase);
		break;

	case "buy_250_coins":	// means if buy add 250 coins 
		PlayerPrefs.SetInt ("Totalcoins", PlayerPrefs.GetInt ("Totalcoins") + 250);
		OpenIAB.consumeProduct(purchase);
		break;


	// remove_ads and unlock_all are not consumed, so they stay owned and the inventory query on
	// the next start restores their flags.
	case "remove_ads":
		PlayerPrefs.SetInt ("RemoveAds",1);
		PlayerPrefs.Save ();
		GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAdmobBanner();
		break;




	case "unlock_all":
		PlayerPrefs.SetInt("RemoveAds",1);
		PlayerPrefs.SetInt ("UnlockAll",1);
		PlayerPrefs.Save();
		GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAdmobBanner();

		break;

	// An SKU not listed above is only logged and grants nothing.
	default:
		Debug.LogWarning( "Unknown SKU: " + purchase.Sku );
		break;
	}
}

private void purchaseFailedEvent (int errorCode, string errorMessage)
{
	Debug.Log( "purchaseFailedEvent: " + errorMessage );
	_label = "Purchase Failed: " + errorMessage;
}

private void consumePurchaseSucceededEvent (Purchase purchase)
{
	Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	_label = "CONSUMED: " + purchase.ToString();
}

private void consumePurchaseFailedEvent (string error)
{
	Debug.Log( "consumePurchaseFailedEvent: " + error );
	_label = "Consume Failed: " + error;
}
#endregion
}
