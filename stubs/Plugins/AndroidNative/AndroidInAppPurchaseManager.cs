// Stand-in for the Android native plug-in's Google Play billing: the catalogue is read from products.txt
// (embedded beside this file); results arrive a frame later through the four static events. A purchase
// answers unpaid unless a test has called PayForTests(true); then it succeeds and Consume completes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class GoogleProductTemplate
{
	public string SKU, Title, Description, LocalizedPrice, PriceCurrencyCode;
	public int Price;
}

public class GooglePurchaseTemplate
{
	public string SKU, orderId, originalJson;
}

public class AndroidInventory
{
	public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
}

public class BillingResult
{
	public readonly bool isSuccess;
	public readonly int response;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;

	internal BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		isSuccess = response == 0;
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public static event Action<BillingResult> ActionProductConsumed = delegate { };

	static AndroidInAppPurchaseManager client;
	static bool pays;
	static int orders;

	readonly List<string> owned = new List<string>();

	public AndroidInventory Inventory { get; private set; } = new AndroidInventory();

	/// <summary>The store's connection, kept on a hidden object that lives across scenes.</summary>
	public static AndroidInAppPurchaseManager Client
	{
		get
		{
			if (!client)
			{
				var go = new GameObject("AndroidInAppPurchaseManager");
				DontDestroyOnLoad(go);
				client = go.AddComponent<AndroidInAppPurchaseManager>();
			}
			return client;
		}
	}

	/// <summary>For tests only: whether the store takes the payment of the next purchases.</summary>
	public static void PayForTests(bool pays) { AndroidInAppPurchaseManager.pays = pays; }

	public void Connect() { Later(() => ActionBillingSetupFinished(new BillingResult(0, "Setup successful."))); }

	public void RetrieveProducDetails()
	{
		Later(() =>
		{
			Inventory = new AndroidInventory();
			Inventory.Products.AddRange(Catalogue());
			ActionRetrieveProducsFinished(new BillingResult(0, "Inventory refresh successful."));
		});
	}

	public void Purchase(string SKU)
	{
		Later(() =>
		{
			var purchase = new GooglePurchaseTemplate { SKU = SKU };
			if (!pays || !Catalogue().Any(p => p.SKU == SKU))
			{
				ActionProductPurchased(new BillingResult(1, "Not paid.", purchase));
				return;
			}
			purchase.orderId = "ORDER." + (++orders).ToString("D4");
			purchase.originalJson = "{\"orderId\":\"" + purchase.orderId + "\",\"productId\":\"" + SKU + "\",\"purchaseState\":0}";
			owned.Add(SKU);
			ActionProductPurchased(new BillingResult(0, "Success", purchase));
		});
	}

	public void Consume(string SKU)
	{
		Later(() =>
		{
			var purchase = new GooglePurchaseTemplate { SKU = SKU };
			if (owned.Remove(SKU)) ActionProductConsumed(new BillingResult(0, "Success", purchase));
			else ActionProductConsumed(new BillingResult(8, "Item not owned.", purchase));
		});
	}

	void Later(Action action) { StartCoroutine(NextFrame(action)); }

	static IEnumerator NextFrame(Action action)
	{
		yield return null;
		action();
	}

	/// <summary>products.txt: one product a line, "identifier TAB title TAB description TAB price in yen".</summary>
	static IEnumerable<GoogleProductTemplate> Catalogue()
	{
		using (var stream = typeof(AndroidInAppPurchaseManager).Assembly.GetManifestResourceStream("products.txt"))
		using (var reader = new StreamReader(stream))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
				var cells = line.Split('\t');
				var price = int.Parse(cells[3], CultureInfo.InvariantCulture);
				yield return new GoogleProductTemplate
				{
					SKU = cells[0], Title = cells[1], Description = cells[2], Price = price,
					LocalizedPrice = "¥" + price.ToString("#,0", CultureInfo.InvariantCulture), PriceCurrencyCode = "JPY"
				};
			}
		}
	}
}
