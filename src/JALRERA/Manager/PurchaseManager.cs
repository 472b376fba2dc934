/*
 * Wraps in-app purchasing behind a singleton. Init wires the Android billing events once and
 * connects. A successful connection then fetches product details into ProductList, keyed by
 * product id. On Android, BuyItem shows a wait dialog and starts a purchase. A successful purchase
 * is then consumed, and only a successful consume hands the SKU to the completion callback. On
 * iOS, a purchased transaction is verified against the production receipt endpoint and sent again
 * to the sandbox endpoint on status 21007. The callback fires on status 0 or on a restore. A
 * single static loadingDialog is shown and dismissed by the handlers along each flow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JALRERA.UI;

namespace JALRERA.Manager
{
    /// <summary>
    /// Store-neutral product record filled by both store loaders: price is the store's numeric
    /// price as text, and localizedPrice is the store's own formatted string.
    /// </summary>
    public class ProductItem
    {
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string price { get; set; }
        public string localizedPrice { get; set; }
        public string currencyCode { get; set; }

        public override string ToString()
        {
            return string.Format("[ProductItem: id={0}, title={1}, description={2}, price={3}, localizedPrice={4}, currencyCode={5}]", id, title, description, price, localizedPrice, currencyCode);
        }
    }

    public class PurchaseManager : SingletonMonoBehaviour<PurchaseManager>
    {
        /// <summary>
        /// Static and single, so each Create overwrites the reference and the handlers can only
        /// dismiss the most recent dialog.
        /// </summary>
        private static JALRERA.UI.DefaultDialog loadingDialog;

        /// <summary>
        /// Keyed by product id, so a repeated id overwrites the earlier entry rather than adding a
        /// second one.
        /// </summary>
        public Dictionary<string, ProductItem> ProductList = new Dictionary<string, ProductItem>();

        /// <summary>
        /// Guards the event subscriptions so that calling Init again doesn't add the Android
        /// handlers twice, which would run each result twice.
        /// </summary>
        private bool IsInitialized = false;
        private Action<string> _purchaseComplete;

        /// <summary>
        /// Can be called again. The callback is replaced each time, and passing null clears it.
        /// Connect runs on every call. The setup-finished handler removes itself after its first
        /// call and isn't re-added, so later connections don't refetch products.
        /// </summary>
        public static void Init(Action<string> purchaseComplete = null)
        {
            if (!instance.IsInitialized)
            {
                AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchasedAndroid;
                AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumeAndroid;
                AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnectedAndroid;

                instance.IsInitialized = true;
            }

            instance._purchaseComplete = purchaseComplete;

            AndroidInAppPurchaseManager.Client.Connect();
        }

        /// <summary>
        /// Android path: the dialog opened here stays up until OnProductPurchasedAndroid dismisses
        /// it.
        /// </summary>
        public static void BuyItem(string productId)
        {
            loadingDialog = DefaultDialog.Create(DialogStyle.MessageOnly, "しばらくお待ちください...");
            loadingDialog.Show();

            AndroidInAppPurchaseManager.Client.Purchase(productId);
        }

        public static void PurchaseLog(string Platform, string ProductId, string State, string Description)
        {
        }

        /// <summary>
        /// iOS transaction result. Purchased doesn't complete yet; it starts receipt verification,
        /// and OnVerificationComplete finishes the flow. Restored completes at once, while Deferred
        /// and Failed only close the dialog.
        /// </summary>
        static void OnTransactionComplete(IOSStoreKitResult response)
        {
            switch (response.State)
            {
                case InAppPurchaseState.Purchased:
                    IOSInAppPurchaseManager.Instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
                    break;
                case InAppPurchaseState.Restored:


                    // The dismiss sits inside the callback check, so a restore closes the dialog
                    // only when a callback is set.
                    if (instance._purchaseComplete != null)
                    {
                        if (loadingDialog != null)
                        {
                            loadingDialog.Dismiss();
                        }

                        instance._purchaseComplete(response.ProductIdentifier);
                    }
                    break;
                case InAppPurchaseState.Deferred:
                    if (loadingDialog != null)
                    {
                        loadingDialog.Dismiss();
                    }

                    break;
                case InAppPurchaseState.Failed:
                    if (loadingDialog != null)
                    {
                        loadingDialog.Dismiss();
                    }
                    break;
            }

            // Logging runs after the switch and only for Failed and Restored; a purchased item is
            // logged once verification succeeds.
            if (response.State == InAppPurchaseState.Failed)
            {
                PurchaseLog("iOS", "" + response.ProductIdentifier, "" + response.Error.Code, "" + response.Error.Description);
            } else if (response.State == InAppPurchaseState.Restored)
            {
                PurchaseLog("iOS", "" + response.ProductIdentifier, "" + response.State.ToString(), "Restored");
            }
        }

        private static void OnRestoreComplete(IOSStoreKitRestoreResult res)
        {
        }

        /// <summary>
        /// status is the App Store receipt-verification code. 0 completes the purchase. 21007,
        /// returned for a sandbox receipt sent to production, re-sends the receipt to the sandbox.
        /// Any other code closes the dialog and logs an error.
        /// </summary>
        static void OnVerificationComplete(IOSStoreKitVerificationResponse response)
        {
            switch (response.status)
            {
                case 0:
                    if (loadingDialog != null)
                    {
                        loadingDialog.Dismiss();
                    }

                    if (instance._purchaseComplete != null)
                    {
                        instance._purchaseComplete(response.productIdentifier);
                    }

                    // Reports the purchase to the AdBrix plugin, after the game's callback has
                    // run.
                    AdBrixPluginIOS.Buy(response.productIdentifier);


                    PurchaseLog("iOS", "" + response.productIdentifier, "" + response.status, "" + response.receipt);

                    break;
                // No dismiss here: the dialog stays up while the sandbox check runs, and its
                // response comes back through this same method.
                case 21007:
                    IOSInAppPurchaseManager.Instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
                    break;
                default:
                    if (loadingDialog != null)
                    {
                        loadingDialog.Dismiss();
                    }

                    PurchaseLog("iOS", "" + response.productIdentifier, "" + response.status, "Error");
                    break;
            }
        }

        /// <summary>
        /// Copies each App Store product into ProductList, formatting the numeric Price as text; on
        /// failure the list keeps what it already had.
        /// </summary>
        private static void OnStoreKitInitComplete(ISN_Result result)
        {
            if (result.IsSucceeded)
            {
                for (int i = 0; i < IOSInAppPurchaseManager.Instance.Products.Count; i++)
                {

                    ProductItem item = new ProductItem();
                    item.id = IOSInAppPurchaseManager.Instance.Products[i].Id;
                    item.title = IOSInAppPurchaseManager.Instance.Products[i].DisplayName;
                    item.description = IOSInAppPurchaseManager.Instance.Products[i].Description;
                    item.price = IOSInAppPurchaseManager.Instance.Products[i].Price.ToString();
                    item.localizedPrice = IOSInAppPurchaseManager.Instance.Products[i].LocalizedPrice;
                    item.currencyCode = IOSInAppPurchaseManager.Instance.Products[i].CurrencyCode;
		
                    instance.ProductList[item.id] = item;
                }
            }


        }

        /// <summary>
        /// Removes itself first, so it handles a single setup result; on success it requests
        /// product details and then subscribes the handler for their arrival.
        /// </summary>
        static void OnBillingConnectedAndroid(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnectedAndroid;

            if (result.isSuccess)
            {
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinisedAndroid;
            }
        }

        /// <summary>
        /// Also removes itself, so one successful connection leads to one product import.
        /// </summary>
        static void OnRetriveProductsFinisedAndroid(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinisedAndroid;

            if (result.isSuccess)
            {
                for (int i = 0; i < AndroidInAppPurchaseManager.Client.Inventory.Products.Count; i++)
                {
                    ProductItem item = new ProductItem();
                    item.id = AndroidInAppPurchaseManager.Client.Inventory.Products[i].SKU;
                    item.title = AndroidInAppPurchaseManager.Client.Inventory.Products[i].Title;
                    // Cuts the title at the first " (": "100 Gems (Example)" becomes "100 Gems". A
                    // title without " (" gives -1 here and is kept whole.
                    int endIndex = item.title.IndexOf(" (", 0);
                    if (endIndex != -1)
                    {
                        item.title = item.title.Substring(0, endIndex);
                    }
                    item.description = AndroidInAppPurchaseManager.Client.Inventory.Products[i].Description;
                    item.price = AndroidInAppPurchaseManager.Client.Inventory.Products[i].Price.ToString();
                    item.localizedPrice = AndroidInAppPurchaseManager.Client.Inventory.Products[i].LocalizedPrice;
                    item.currencyCode = AndroidInAppPurchaseManager.Client.Inventory.Products[i].PriceCurrencyCode;

                    instance.ProductList[item.id] = item;
                }
            }
        }

        /// <summary>
        /// The dialog from BuyItem always closes here; success moves on to consuming the purchase,
        /// and failure only logs.
        /// </summary>
        private static void OnProductPurchasedAndroid(BillingResult result)
        {
            if (loadingDialog != null)
            {
                loadingDialog.Dismiss();
            }

            if (result.isSuccess)
            {
                OnProcessingPurchasedProductAndroid(result.purchase);
            } else
            {
                PurchaseLog("android", result.purchase.SKU, "" + result.response, result.message);
            }
        }

        /// <summary>
        /// Consumes the SKU so it can be bought again, and opens a new wait dialog that
        /// OnProductConsumeAndroid closes.
        /// </summary>
        private static void OnProcessingPurchasedProductAndroid(GooglePurchaseTemplate purchase)
        {
            AndroidInAppPurchaseManager.Client.Consume(purchase.SKU);

            loadingDialog = DefaultDialog.Create(DialogStyle.MessageOnly, "しばらくお待ちください...");
            loadingDialog.Show();
        }

        /// <summary>
        /// On Android the completion callback fires only after a successful consume, not at
        /// purchase time.
        /// </summary>
        private static void OnProductConsumeAndroid(BillingResult result)
        {
            if (loadingDialog != null)
            {
                loadingDialog.Dismiss();
            }

            if (result.isSuccess)
            {
                OnProcessingConsumeProductAndroid(result.purchase);
            } else
            {
                PurchaseLog("android", result.purchase.SKU, "" + result.response, result.message);
            }
        }

        /// <summary>
        /// Order is the game callback first, then the AdBrix report, then the log entry with the
        /// order id and raw JSON.
        /// </summary>
        private static void OnProcessingConsumeProductAndroid(GooglePurchaseTemplate purchase)
        {
            if (instance._purchaseComplete != null)
            {
                instance._purchaseComplete(purchase.SKU);
            }
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy(purchase.SKU);
            PurchaseLog("android", purchase.SKU, "" + purchase.orderId, purchase.originalJson);
        }
    }
}
