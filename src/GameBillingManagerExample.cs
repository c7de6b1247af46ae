/*
 * Connects the game to Google Play in-app billing through AndroidInAppPurchaseManager, and turns
 * billing results into saved game state and analytics events. init registers purchase, consume and
 * setup listeners once, then loads the store. A successful setup requests product details, and a
 * successful product retrieval marks the class as initialized. Star packs and skip-level are
 * consumed after purchase and granted when the consume completes, while unlock-all and season
 * purchases are written to PlayerPrefs at once. Each grant raises a static flag that this
 * component's Update polls, starting one DeltaDNA transaction coroutine per flag and clearing it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnionAssets.FLE;

public class GameBillingManagerExample : MonoBehaviour 
{
	
	/// <summary>
	/// These keys are compared in both switch statements and in UpdateStoreData, so a renamed
	/// product has to be renamed here for its purchase to be handled.
	/// </summary>
	public const string STAR_PACK ="pack_of_stars"; // product key on google play
	public const string SKIP_LEVEL ="skip_level"; // product key on google play
	public const string UNLOCK_ALL ="unlock_all_levels"; // product key on google play
	public const string STAR_PACK_2 ="pack_of_stars_2"; // product key on google play
    public const string SEASON_5 = "season_5"; // product key on google play
    public const string SEASON_6 = "season_6"; // product key on google play

    /// <summary>
    /// Becomes true only after billing setup and product retrieval have both succeeded, and is
    /// exposed through isInited.
    /// </summary>
    private static bool _isInited = false;

	/// <summary>
	/// Set once init has registered listeners and never reset, so later init calls neither add
	/// duplicate listeners nor reload the store, even after a failed setup.
	/// </summary>
	private static bool ListnersAdded = false;

    /// <summary>
    /// These flags are raised from static billing callbacks and cleared by Update after it starts
    /// the matching analytics coroutine; while no instance runs Update they stay raised.
    /// </summary>
    public static bool buyingStars = false;
    public static bool buyingStars2 = false;
    public static bool unlockAll = false;
    public static bool skipLevel = false;
    public static bool season5 = false;
    public static bool season6 = false;

	
	/// <summary>
	/// The setup listener is registered before loadStore, so the on_billing_setup_finished event
	/// that starts the setup and retrieval chain has a handler.
	/// </summary>
	public static void init() {

        if (ListnersAdded)
            return;

        AndroidInAppPurchaseManager.instance.addEventListener ("on_product_purchased", OnProductPurchased);
		AndroidInAppPurchaseManager.instance.addEventListener ("on_product_consumed", OnProductConsumed);
		AndroidInAppPurchaseManager.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);
		AndroidInAppPurchaseManager.instance.loadStore ();
        ListnersAdded = true;
	}

	/// <summary>
	/// The purchase result arrives later through the on_product_purchased listener registered in
	/// init.
	/// </summary>
	public static void purchase(string SKU)
	{
		AndroidInAppPurchaseManager.instance.purchase (SKU);
	}

	/// <summary>
	/// The consume result arrives later through the on_product_consumed listener.
	/// </summary>
	public static void consume(string SKU)
	{
		AndroidInAppPurchaseManager.instance.consume (SKU);
	}

	// when a product has been bought
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        // purchase.SKU contains the product key that we will be using for various functions below

        switch (purchase.SKU)
        {
            // Repeatable products are consumed here instead of granted, so they can be bought
            // again; their reward is given in OnProcessingConsumeProduct once the consume
            // succeeds.
            case STAR_PACK:
                    AndroidInAppPurchaseManager.instance.consume(STAR_PACK);
                break;

            case STAR_PACK_2:
                    AndroidInAppPurchaseManager.instance.consume(STAR_PACK_2);
                break;

            case SKIP_LEVEL:
                    AndroidInAppPurchaseManager.instance.consume(SKIP_LEVEL);
                break;

            // Permanent products are saved immediately and raise a flag for analytics; a SKU not
            // listed in this switch has no effect.
            case UNLOCK_ALL:
                unlockAll = true;
                PlayerPrefs.SetInt("UnlockAll", 1);
                break;

            case SEASON_5:
                    PlayerPrefs.SetInt("hasPurchasedSeason5", 1);
                    season5 = true;
                break;

            case SEASON_6:
                    PlayerPrefs.SetInt("hasPurchasedSeason6", 1);
                    season6 = true;
                break;
        }
    }

	// when an item has been consumed
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) 
	{

        // Example: with totalStarScore at 5, a consumed STAR_PACK makes it 15 and a consumed
        // STAR_PACK_2 makes it 35; a missing key reads as 0 through GetInt.
        switch (purchase.SKU)
        {
            case SKIP_LEVEL:
                // A skip sets both the static flag on PurchaseSkippedLevelScript and this class's
                // own analytics flag.
                PurchaseSkippedLevelScript.isBuyingSkip = true;
                skipLevel = true;
                break;	

            case STAR_PACK:
                PlayerPrefs.SetInt("totalStarScore", PlayerPrefs.GetInt("totalStarScore") + 10);//10 star pack add to total star count
                buyingStars = true;
                break;
            case STAR_PACK_2:
                PlayerPrefs.SetInt("totalStarScore", PlayerPrefs.GetInt("totalStarScore") + 30);//30 star pack add to total star count
                buyingStars2 = true;
                break;
        }
	}


    /// <summary>
    /// Game state changes only when isSuccess is true, but the response is logged either way.
    /// </summary>
    private static void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
            OnProcessingPurchasedProduct(result.purchase);
		}
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
	}

	/// <summary>
	/// Consume handling mirrors OnProductPurchased: grants on success, logs every result.
	/// </summary>
	private static void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} 
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
	}
	

	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		// The listener is removed before anything else so this handler runs once; on failure
		// nothing further is requested and _isInited stays false.
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		if (result.isSuccess) {
			// The retrieval listener is added before retrieveProducDetails is called so the finish
			// event has a handler.
			AndroidInAppPurchaseManager.instance.addEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);
			AndroidInAppPurchaseManager.instance.retrieveProducDetails ();
		} 
		
		
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}
	
	private static void OnRetrieveProductsFinised(CEvent e) {
        BillingResult result = e.data as BillingResult;
		// Removed on arrival so a later retrieval event does not run this handler again.
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_retrieve_produc_finished", OnRetrieveProductsFinised);
		
		
		// Initialization counts as complete only when product retrieval succeeds.
		if(result.isSuccess) {
			UpdateStoreData();
			_isInited = true;
		}
	}
	
	public static void UpdateStoreData() {
		// Logs the title of each product in the loaded inventory.
		foreach(GoogleProductTemplate p in AndroidInAppPurchaseManager.instance.inventory.products) { 
			Debug.Log("Loaded product: " + p.title);
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(SKIP_LEVEL)) {
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(STAR_PACK)) {
		}
		
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(UNLOCK_ALL)) {
		}
	}



    /// <summary>
    /// Records a DeltaDNA transaction of 10 stars received for an amount of 99 with currency USD;
    /// it yields once after recording, so the coroutine ends on its next step.
    /// </summary>
    IEnumerator BuyStarPack()
    {
        print("trying to send off transaction event");
        DeltaDNA.EventBuilder transactionParams = new DeltaDNA.EventBuilder()
  .AddParam("transactionName", "Buy Stars")
  .AddParam("transactionType", "PURCHASE")
  .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
      .AddItem("Star Pack", "Stars", 10))
  .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
      .AddRealCurrency("USD", 99));
   
// Submit 'transaction' event
DeltaDNA.Singleton<DeltaDNA.SDK>.Instance.RecordEvent("transaction", transactionParams);
        yield return null;
    }
    /// <summary>
    /// Same transaction shape as BuyStarPack, with 30 stars and an amount of 199.
    /// </summary>
    IEnumerator BuyStarPack2()
    {
        print("trying to send off transaction event");
        DeltaDNA.EventBuilder transactionParams = new DeltaDNA.EventBuilder()
  .AddParam("transactionName", "Buy Stars 2")
  .AddParam("transactionType", "PURCHASE")
  .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
      .AddItem("Star Pack", "Stars", 30))
  .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
      .AddRealCurrency("USD", 199));
   
// Submit 'transaction' event
DeltaDNA.Singleton<DeltaDNA.SDK>.Instance.RecordEvent("transaction", transactionParams);
        yield return null;
    }

    /// <summary>
    /// Records one level pack item received for an amount of 99.
    /// </summary>
    IEnumerator BuySkipLevel()
    {
        print("trying to send off transaction event");
        DeltaDNA.EventBuilder transactionParams = new DeltaDNA.EventBuilder()
  .AddParam("transactionName", "Skip One Level")
  .AddParam("transactionType", "PURCHASE")
  .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
      .AddItem("One Level Unlocked", "Level Pack", 1))
  .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
      .AddRealCurrency("USD", 99));
   
// Submit 'transaction' event
DeltaDNA.Singleton<DeltaDNA.SDK>.Instance.RecordEvent("transaction", transactionParams);
        yield return null;
    }


    /// <summary>
    /// Records the all-levels pack received for an amount of 399.
    /// </summary>
    IEnumerator BuyUnlockAll()
    {
        print("trying to send off transaction event");
        DeltaDNA.EventBuilder transactionParams = new DeltaDNA.EventBuilder()
  .AddParam("transactionName", "Unlock All Levels")
  .AddParam("transactionType", "PURCHASE")
  .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
      .AddItem("All Levels Unlocked", "Level Pack", 1))
  .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
      .AddRealCurrency("USD", 399));
   
// Submit 'transaction' event
DeltaDNA.Singleton<DeltaDNA.SDK>.Instance.RecordEvent("transaction", transactionParams);
        yield return null;
    }

    /// <summary>
    /// Records the season 5 pack received for an amount of 99.
    /// </summary>
    IEnumerator BuySeason5()
    {
        print("trying to send off transaction event");
        DeltaDNA.EventBuilder transactionParams = new DeltaDNA.EventBuilder()
  .AddParam("transactionName", "Unlock Season 5")
  .AddParam("transactionType", "PURCHASE")
  .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
      .AddItem("Season 5 Unlocked", "Level Pack", 1))
  .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
      .AddRealCurrency("USD", 99));
   
// Submit 'transaction' event
DeltaDNA.Singleton<DeltaDNA.SDK>.Instance.RecordEvent("transaction", transactionParams);
        yield return null;
    }

    /// <summary>
    /// Records the season 6 pack received for an amount of 99.
    /// </summary>
    IEnumerator BuySeason6()
    {
        print("trying to send off transaction event");
        DeltaDNA.EventBuilder transactionParams = new DeltaDNA.EventBuilder()
  .AddParam("transactionName", "Unlock Season 6")
  .AddParam("transactionType", "PURCHASE")
  .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
      .AddItem("Season 6 Unlocked", "Level Pack", 1))
  .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
      .AddRealCurrency("USD", 99));
   
// Submit 'transaction' event
DeltaDNA.Singleton<DeltaDNA.SDK>.Instance.RecordEvent("transaction", transactionParams);
        yield return null;
    }

    /// <summary>
    /// Read-only view of _isInited.
    /// </summary>
    public static bool isInited {
		get {
			return _isInited;
		}
	}



    /// <summary>
    /// Each raised flag starts its coroutine by method name and is cleared in the same frame, so
    /// one billing callback produces one analytics event; several flags can fire in the same frame.
    /// </summary>
    void Update()
    {
        if (buyingStars)
        {
            StartCoroutine("BuyStarPack");
            buyingStars = false;
        }
        if (buyingStars2)
        {
            StartCoroutine("BuyStarPack2");
            buyingStars2 = false;
        }
        if (unlockAll)
        {
            StartCoroutine("BuyUnlockAll");
            unlockAll = false;
        }
        if (skipLevel)
        {
            StartCoroutine("BuySkipLevel");
            skipLevel = false;
        }

        if (season5)
        {
            StartCoroutine("BuySeason5");
            season5 = false;
        }
        if (season6)
        {
            StartCoroutine("BuySeason6");
            season6 = false;
        }
    }
}
