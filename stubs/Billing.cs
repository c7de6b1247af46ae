// Stand-in for the store billing plug-in: a store with no server behind it, answering by event
// name. A purchase answers unpaid unless a test's own call has set payForPurchases; nothing is
// ever charged. The iOS store restores nothing.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;
	}
}

public class BillingResult
{
	public const int OK = 0, USER_CANCELED = 1, ITEM_NOT_OWNED = 8;

	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public bool isSuccess
	{
		get { return response == OK; }
	}
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string title;
}

public class AndroidInventory
{
	public readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate> ();
	internal readonly HashSet<string> purchased = new HashSet<string> ();

	public bool IsProductPurchased (string SKU)
	{
		return purchased.Contains (SKU);
	}
}

public class AndroidInAppPurchaseManager
{
	public static readonly AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager ();

	// Set only by a test's own call.
	public bool payForPurchases;
	public readonly AndroidInventory inventory = new AndroidInventory ();
	readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>> ();

	public void addEventListener (string eventName, Action<CEvent> handler)
	{
		if (!listeners.ContainsKey (eventName))
			listeners[eventName] = new List<Action<CEvent>> ();
		listeners[eventName].Add (handler);
	}

	public void removeEventListener (string eventName, Action<CEvent> handler)
	{
		if (listeners.ContainsKey (eventName))
			listeners[eventName].Remove (handler);
	}

	/// <summary>
	/// Listeners are answered before the calling method returns, so a handler runs inside purchase
	/// or consume; the plug-in answers later, once the store has replied.
	/// </summary>
	void Answer (string eventName, int response, string message, string SKU)
	{
		CEvent e = new CEvent { data = new BillingResult { response = response, message = message, purchase = new GooglePurchaseTemplate { SKU = SKU } } };
		if (listeners.ContainsKey (eventName))
			foreach (Action<CEvent> handler in listeners[eventName].ToArray ())
				handler (e);
	}

	public void loadStore ()
	{
		Answer ("on_billing_setup_finished", BillingResult.OK, "Billing set up", null);
	}

	public void retrieveProducDetails ()
	{
		Answer ("on_retrieve_produc_finished", BillingResult.OK, "Products retrieved", null);
	}

	public void purchase (string SKU)
	{
		if (payForPurchases)
			inventory.purchased.Add (SKU);
		Answer ("on_product_purchased", payForPurchases ? BillingResult.OK : BillingResult.USER_CANCELED, payForPurchases ? "Paid" : "Not paid", SKU);
	}

	public void consume (string SKU)
	{
		bool owned = inventory.purchased.Remove (SKU);
		Answer ("on_product_consumed", owned ? BillingResult.OK : BillingResult.ITEM_NOT_OWNED, owned ? "Consumed" : "Not owned", SKU);
	}
}

public class IOSInAppPurchaseManager
{
	public static readonly IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager ();

	public void restorePurchases ()
	{
		Debug.Log ("Restore purchases: nothing restored");
	}
}
