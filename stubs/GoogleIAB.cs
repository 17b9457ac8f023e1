// Stand-in for the Google Play billing plugin (GoogleIAB and its manager's events): no store is reached.
// It answers unpaid: billing is supported, an inventory query reports no purchases and a purchase fails,
// unless a test's own call to GoogleIAB.markPaid has put that product among the player's purchases.
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "GooglePurchase " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString()
	{
		return "GoogleSkuInfo " + productId;
	}
}

public class GoogleIABManager
{
	public static System.Action billingSupportedEvent;
	public static System.Action<string> billingNotSupportedEvent;
	public static System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static System.Action<string> queryInventoryFailedEvent;
	public static System.Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static System.Action<GooglePurchase> purchaseSucceededEvent;
	public static System.Action<string> purchaseFailedEvent;
	public static System.Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static System.Action<string> consumePurchaseFailedEvent;
}

public class GoogleIAB
{
	// Bought and not yet consumed.
	static List<string> owned = new List<string>();

	// For tests only: the player has paid for this product.
	public static void markPaid(string productId)
	{
		owned.Add(productId);
	}

	public static void init(string publicKey)
	{
		GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	public static void queryInventory(string[] skus)
	{
		var details = new List<GoogleSkuInfo>();
		foreach (string sku in skus) details.Add(new GoogleSkuInfo { productId = sku });
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.ConvertAll(id => new GooglePurchase { productId = id }), details);
	}

	public static void purchaseProduct(string sku)
	{
		if (owned.Contains(sku)) GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else GoogleIABManager.purchaseFailedEvent?.Invoke("not paid: " + sku);
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku)) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku);
	}
}

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj is IEnumerable<object> ? "[" + string.Join(", ", (IEnumerable<object>)obj) + "]" : obj);
		}
	}
}
