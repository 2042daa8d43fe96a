using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using System.Linq;

namespace ZendaRa
{
    /// <summary>
    /// Maps the game's product ids to Unity IAP store keys and posts purchase results as IAP_EVENT
    /// notifications.
    /// </summary>
    public class XJIAPManager : MonoBehaviour, IStoreListener
    {
        private static XJIAPManager instance;
        private IStoreController controller;
        private IExtensionProvider extensions;
        private List<IapProduct> iapProductDataList;
        private Dictionary<string, IapProduct> iapIdProductDataDictionary;
        private Dictionary<String, IapProduct> iapKeyToProductDataDictionary;
        private Dictionary<String, string> iapKeyToIapIdDictionary;


        public static XJIAPManager Instance
        {
            get
            {
                return instance;
            }
        }


        void Awake()
        {
            // The last component to wake replaces any earlier one as Instance.
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        // Use this for initialization
        void Start()
        {
            // Keeps Unity Purchasing from being initialized twice once the controller and
            // extensions are set.
            if (IsInitialized())
            {
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(
                StandardPurchasingModule.Instance());
            //Create iap product data dictionary
            iapProductDataList = ZendaRaData.Instance.iapProductDataList;
            // ZendaRaData.Init must have run first, so these keys already carry the application
            // identifier prefix.
            iapIdProductDataDictionary = ZendaRaData.Instance.iapProductDataDictionary;

            // ToDictionary throws on a duplicate iapKey, so every store key must be unique.
            iapKeyToProductDataDictionary = iapProductDataList.ToDictionary(dd => dd.iapKey, dd => dd);
            iapKeyToIapIdDictionary = iapProductDataList.ToDictionary(dd => dd.iapKey, dd => dd.id);
            //Add product to builder
            for (int i = 0; i < iapProductDataList.Count; i++)
            {
                IapProduct data = iapProductDataList[i];

                // Every product is registered as consumable under its prefixed key for both Google
                // Play and Mac App Store.
                builder.AddProduct(data.iapKey, ProductType.Consumable,
                    new IDs()
                    {
                        {data.iapKey, GooglePlay.Name},
                        {data.iapKey, MacAppStore.Name},
                    }
                );
            }

            UnityPurchasing.Initialize(this, builder);
        }

        // Link to IAP manager Instance
        // Call this method to make a purchase
        public void BuyProduct(string productId)
        {
            // Throws KeyNotFoundException for an unknown game id, even before initialization is
            // checked.
            var data = iapIdProductDataDictionary[productId];
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = controller.products.WithID(data.iapKey);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    controller.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        // Link to IAP System
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Overall Purchasing system, configured with products for this application.
            this.controller = controller;
            // Store specific subsystem, for accessing device-specific store features.
            this.extensions = extensions;

            foreach (var product in controller.products.all)
            {
                // These are the same IapProduct objects held by ZendaRaData, so the localized
                // price is visible there too.
                if (iapKeyToProductDataDictionary.ContainsKey(product.definition.id))
                {
                    var data = iapKeyToProductDataDictionary[product.definition.id];
                    // localizedPrice is a decimal; the float cast can drop precision.
                    data.price = (float) product.metadata.localizedPrice;
                    data.priceTag = product.metadata.localizedPriceString;
                }
                else
                {
                    Debug.LogError("iap product List not contain this key:" + product.definition.id);
                }
            }

            // On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.
            // On non-Apple platforms this will have no effect; OnDeferred will never be called.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // Fetch the Apple store-specific subsystem.
                var apple = extensions.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // A successful restore posts the IAP event with null arguments, so listeners
                    // must accept a missing IapEventArgs.
                    if (result == true)
                    {
                        XJEventManager.Instance.PostNotification(XJEventType.IAP_EVENT, this,
                            null);
                    }
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        // Link to IAP manager Instance
        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }

        // Link to IAP System
        // Will be called automatically by the IAP system after your purchase request returns successfully,
        // so you won't need to call it manually.
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // Maps the store key back to the game id; an unrecognized store id throws here.
            var productId = iapKeyToIapIdDictionary[e.purchasedProduct.definition.id];
            XJEventManager.Instance.PostNotification(XJEventType.IAP_EVENT, this,
                new IapEventArgs(true, productId));
            // Complete tells the store the purchase is finished, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }

        // Link to IAP System
        public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason p)
        {
            // Failure events carry the store key, while success events carry the game id.
            XJEventManager.Instance.PostNotification(XJEventType.IAP_EVENT, this,
                new IapEventArgs(false, product.definition.id));
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return controller != null && extensions != null;
        }
    }
}
