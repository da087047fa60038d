using Dordevel.Purchasing;

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Dordevel.Purchasing
{
    /// <summary>
    /// Unity IAP listener that registers every entry of Purchases.list and sends store results to
    /// that entry's callbacks.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public const string AD_PREFS_KEY = "fsfsfs!dggregg43";

        /// <summary>
        /// Both references are static, so they outlive this component. A second Purchaser's Start
        /// sees them set and does not initialize again.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.

        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }


        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }
            
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            foreach(Purchases.Purchase p in Purchases.list)
            {
                // The title is used both as the product id and as the store-specific id for the
                // Apple and Google stores, so store product ids must equal the titles exactly.
                builder.AddProduct(p.title, p.consumable ? ProductType.Consumable : ProductType.NonConsumable, new IDs { { p.title, AppleAppStore.Name }, { p.title, GooglePlay.Name } });
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }


        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
        

        /// <summary>
        /// This never throws, because exceptions are caught and logged. When it is not initialized
        /// or the product is unavailable it only logs, and no Purchase callback fires.
        /// </summary>
        public void BuyProductID(string productId)
        {
            try
            {
                // If Purchasing has been initialized ...
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log("Purchasing product asychronously: " + product.definition.id); // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                        // The outcome arrives later through ProcessPurchase or OnPurchaseFailed,
                        // not from this call.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e)
            {
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //  
        // --- IStoreListener
        //


        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // Set all validation purchasing

            
            foreach (Purchases.Purchase p in Purchases.list)
            {
                // Если является нерасходным (Non-consumption)
                // Проверка на покупку
                if (!p.consumable)
                {
                     // Each initialization re-evaluates non-consumables from their receipt and
                     // runs Success or Fail every time. Their callbacks therefore run on every
                     // launch and must tolerate repeats.
                     if (controller.products.WithID(p.title).hasReceipt)
                     {
                        Debug.Log("Purchase YES " + p.title);
                        p.Success();
                     }
                     else
                     {
                        Debug.Log("Purchase NO " + p.title);
                        p.Fail();
                     }
                 }
                
                 // Every product, consumable or not, gets its localized price here. priceStr stays
                 // empty until this runs.
                 p.SetPrice(controller.products.WithID(p.title).metadata.localizedPriceString);
            }
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
            // On init failure every entry gets FailInit, and only entries built with a
            // failInitCallback react.
            foreach (Purchases.Purchase p in Purchases.list)
            {
                p.FailInit();
            }
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Ids are matched by ordinal string comparison. Every entry whose title matches is
            // granted, so titles must be unique or the callback runs more than once.
            foreach (Purchases.Purchase p in Purchases.list)
            {
                if (string.Equals(args.purchasedProduct.definition.id, p.title, StringComparison.Ordinal))
                {
                    Debug.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id);

                    // Analytics are recorded before Success, so they are logged even if the grant
                    // callback throws.
                    Analytics.Transaction(args.purchasedProduct.definition.id, args.purchasedProduct.metadata.localizedPrice, args.purchasedProduct.metadata.isoCurrencyCode, args.purchasedProduct.receipt, null);

                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("Item", args.purchasedProduct.definition.id);
                    parameters.Add("Price", args.purchasedProduct.metadata.localizedPrice);
                    parameters.Add("Currency", args.purchasedProduct.metadata.isoCurrencyCode);
                    Analytics.LogEvent("Purchase", parameters);

                    p.Success();
                    // Views are invalidated after Success so the shop shows the state the callback
                    // just changed.
                    ShopWindow.InvalidateViews();
                }
            }

            // Теперь можно нам дать нашу покупку!
            return PurchaseProcessingResult.Complete;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
            // Only the matching entry's failCallback runs. An unknown id is just logged.
            foreach (Purchases.Purchase p in Purchases.list)
            {
                if (string.Equals(product.definition.id, p.title, StringComparison.Ordinal))
                {
                    Debug.Log("ProcessPurchase: FAIL. Product: " + product.definition.id);
                    p.Fail();
                }
            }
        }
    }

    public class Purchases
    {

        public class Purchase
        {
            /// <summary>
            /// This counter is shared by all instances and incremented per construction, so id
            /// equals the position in Purchases.list: the first entry is 0 and no_ads is 5.
            /// </summary>
            private static int currentId = 0;

            public int id;
            public string title;
            
            public System.Action callback;
            public System.Action failCallback;
            public System.Action failInitCallback;

            public string priceStr = string.Empty;

            /// <summary>
            /// Consumables are never checked by receipt at init. Only false entries are restored
            /// from hasReceipt.
            /// </summary>
            public bool consumable = true;

            // Конструктор
            public Purchase(string title, bool consumable, System.Action callback, System.Action failCallback = null, System.Action failInitCallback = null)
            {
                this.title = title;
                this.consumable = consumable;
                this.callback = callback;
                this.failCallback = failCallback;
                this.failInitCallback = failInitCallback;
                this.id = currentId;
                ++currentId;
            }

            // Установка цены
            public void SetPrice(string price)
            {
                this.priceStr = price;
            }

            // Покупка поставлена!
            public void Success()
            {
                // A null callback is skipped, so entries built without a fail or failInit action
                // ignore that outcome.
                if (callback != null)
                {
                    callback();
                }
            }

            // Покупка отклонена
            public void Fail()
            {
                if (failCallback != null)
                {
                    failCallback();
                }
            }

            // Время покупать не пришло
            public void FailInit()
            {
                if (failInitCallback != null)
                    failInitCallback();
            }

        }

        // ПЕРЕМЕННАЯ

        public static Purchase[] list = new Purchase[]
        {

             new Purchase("com.welvenex.f22.plane.money_pack_5000k", true, () =>
             {
                 // All entries share the same Success/Fail shape; the param passed tells
                 // ShopWindow which currency the pack adds to. Reordering the array changes ids
                 // and the MoneyList mapping.
                 ShopWindow.PackBuyed(PlayerInfo.Param.Money);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),
             new Purchase("com.welvenex.f22.plane.money_pack_1000k", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.Money);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.money_pack_500k", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.Money);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.money_pack_250k", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.Money);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.money_pack_50k", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.Money);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.no_ads", false, () =>
             {
                 // Success and Fail call AdReInit with opposite flags. Because this entry is
                 // non-consumable, OnInitialized also runs one of them on every launch.
                 AdData.AdReInit(false);
             }, () =>
             {
                 AdData.AdReInit(true);
             }),



             new Purchase("com.welvenex.f22.plane.premium_pack_10k", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.PremiumMoney);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.premium_pack_4k", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.PremiumMoney);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.premium_pack_1500", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.PremiumMoney);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.premium_pack_750", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.PremiumMoney);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.premium_pack_250", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.PremiumMoney);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.fuel_pack_500", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.CurrentFuel);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.fuel_pack_150", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.CurrentFuel);
             }, () =>
             {

                 ShopWindow.PackFail(); 
             }),

             new Purchase("com.welvenex.f22.plane.fuel_pack_50", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.CurrentFuel);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),

             new Purchase("com.welvenex.f22.plane.fuel_pack_20", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.CurrentFuel);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),
             new Purchase("com.welvenex.f22.plane.fuel_pack_10", true, () =>
             {
                 ShopWindow.PackBuyed(PlayerInfo.Param.CurrentFuel);
             }, () =>
             {

                 ShopWindow.PackFail();
             }),
        };
    }
}
