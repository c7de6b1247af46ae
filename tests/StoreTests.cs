/*
 * Tests in-app purchases through GameBillingManagerExample. The purchase manager's
 * payForPurchases, which SceneTest turns off, decides whether a purchase succeeds. Paid star packs
 * are consumed and add stars, paid unlocks save their flags, and each success logs a transaction
 * event. Unpaid or unowned purchases grant nothing. The paid level skip awards the level's missing
 * stars and moves to the next level.
 */
using System.Linq;
using DeltaDNA;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	static string[] Transactions
	{
		// Collects the transaction names of the logged SDK events, in order.
		get { return SDK.Instance.events.Where (e => e.name == "transaction").Select (e => (string)e.parameters["transactionName"]).ToArray (); }
	}

	[Fact]
	public void PaidPurchasesAreConsumedOrSavedAndRecordedUnpaidOnesGrantNothing ()
	{
		Add<GameBillingManagerExample> ("Store");
		GameBillingManagerExample.init ();
		// A second init is expected to leave the manager initialised.
		GameBillingManagerExample.init ();
		Assert.True (GameBillingManagerExample.isInited);
		// Unpaid, the purchase grants nothing and records no transaction.
		GameBillingManagerExample.purchase (GameBillingManagerExample.STAR_PACK);
		Frames (1);
		Assert.Equal (0, JCloudData.GetInt ("totalStarScore"));
		Assert.Empty (Transactions);

		AndroidInAppPurchaseManager.instance.payForPurchases = true;
		// The two packs together add 40, and STAR_PACK is consumed, so it is no longer in the
		// inventory.
		GameBillingManagerExample.purchase (GameBillingManagerExample.STAR_PACK);
		GameBillingManagerExample.purchase (GameBillingManagerExample.STAR_PACK_2);
		Frames (1);
		Assert.Equal (40, JCloudData.GetInt ("totalStarScore"));
		Assert.False (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased (GameBillingManagerExample.STAR_PACK));

		GameBillingManagerExample.purchase (GameBillingManagerExample.UNLOCK_ALL);
		GameBillingManagerExample.purchase (GameBillingManagerExample.SEASON_5);
		GameBillingManagerExample.purchase (GameBillingManagerExample.SEASON_6);
		Frames (1);
		Assert.Equal (1, JCloudData.GetInt ("UnlockAll"));
		Assert.Equal (1, JCloudData.GetInt ("hasPurchasedSeason5"));
		Assert.Equal (1, JCloudData.GetInt ("hasPurchasedSeason6"));
		Assert.Equal (new[] { "Buy Stars", "Buy Stars 2", "Unlock All Levels", "Unlock Season 5", "Unlock Season 6" }, Transactions);
		// The last transaction records its spend as "USD 99".
		Assert.Equal ("USD 99", SDK.Instance.events[^1].parameters["productsSpent"].ToString ());
	}

	[Fact]
	public void ConsumingAProductNotOwnedGrantsNothing ()
	{
		GameBillingManagerExample.init ();
		// Consuming products that were never bought grants no stars and leaves the skip flag off.
		GameBillingManagerExample.consume (GameBillingManagerExample.STAR_PACK_2);
		GameBillingManagerExample.consume (GameBillingManagerExample.SKIP_LEVEL);
		Assert.Equal (0, JCloudData.GetInt ("totalStarScore"));
		Assert.False (PurchaseSkippedLevelScript.isBuyingSkip);
	}

	[Fact]
	public void PaidSkipAwardsTheMissingStarsAndLoadsTheNextLevel ()
	{
		GameMaster gameMaster = Level ();
		Add<GameBillingManagerExample> ("Store");
		PurchaseSkippedLevelScript skip = Fill (Add<PurchaseSkippedLevelScript> ("SkipLevel"));
		skip.purchaseSkipLevelMenuObj.SetActive (false);
		// Level 9 starts with one star won and a saved total of 5.
		JCloudData.SetInt ("level9winStar", 1);
		JCloudData.SetInt ("totalStarScore", 5);
		GameBillingManagerExample.init ();
		Frames (1);

		skip.SkipLevel ();
		Assert.True (skip.purchaseSkipLevelMenuObj.activeSelf);
		Assert.Contains ("SkipLevelPopUp", skip.purchaseSkipLevelAnim.triggers);
		Assert.Equal ("clickedSkipLevel", Events[^1]);
		skip.SkipLevelPurchaseNoThanks ();
		Assert.False (skip.purchaseSkipLevelMenuObj.activeSelf);
		// Unpaid, the skip purchase changes nothing and stays on level 9.
		skip.SkipLevelPurchaseFunction ();
		Frames (1);
		Assert.Equal (5, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (9, Application.loadedLevel);

		AndroidInAppPurchaseManager.instance.payForPurchases = true;
		// Paid, the total rises from 5 to 95, the level saves 2 stars, the in-game text updates
		// and level 10 loads.
		skip.SkipLevelPurchaseFunction ();
		Frames (1);
		Assert.Equal (95, JCloudData.GetInt ("totalStarScore"));
		Assert.Equal (2, JCloudData.GetInt ("level9totalStarScore"));
		Assert.Equal ("95", gameMaster.inGameStarScoreText.text);
		Assert.Equal (10, Application.loadedLevel);
		Assert.Equal (new[] { "Skip One Level" }, Transactions);

		Application.LoadLevel (9);
		// After the paid skip, SkipLevel on level 9 moves straight to 10 with no new stars.
		skip.SkipLevel ();
		Assert.Equal (10, Application.loadedLevel);
		Assert.Equal (95, JCloudData.GetInt ("totalStarScore"));
	}
}
