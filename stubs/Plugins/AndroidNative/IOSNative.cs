// Stand-in for the iOS native plug-in's StoreKit types that PurchaseManager names. The stand-in player runs
// as Android, so nothing raises these; verification requests are logged.
using System.Collections.Generic;
using UnityEngine;

public class ISN_Error
{
	public int Code;
	public string Description;
}

public class ISN_Result
{
	public bool IsSucceeded;
}

public class IOSStoreKitResult
{
	public InAppPurchaseState State;
	public string ProductIdentifier;
	public ISN_Error Error;
}

public class IOSStoreKitRestoreResult { }

public class IOSStoreKitVerificationResponse
{
	public int status;
	public string productIdentifier, receipt;
}

public class IOSProductTemplate
{
	public string Id, DisplayName, Description, LocalizedPrice, CurrencyCode;
	public float Price;
}

public class IOSInAppPurchaseManager
{
	public static readonly IOSInAppPurchaseManager Instance = new IOSInAppPurchaseManager();

	public readonly List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

	public void VerifyLastPurchase(string url) { Debug.Log("IOSInAppPurchaseManager: verify last purchase at " + url); }
}
