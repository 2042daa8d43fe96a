// Stand-in for Unity IAP (UnityEngine.Purchasing): initialises with the configured products; every purchase is declined
// (OnPurchaseFailed, UserCancelled) unless a test has called UnityPurchasing.ApproveNextPurchaseForTest().
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    // Store-specific ids of one product: store name -> id.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal price)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; localizedPrice = price;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; availableToPurchase = true; }
    }

    public class ProductCollection
    {
        private readonly Product[] products;
        internal ProductCollection(Product[] products) { this.products = products; }
        public Product[] all { get { return products; } }
        public Product WithID(string id) { return Array.Find(products, p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private ConfigurationBuilder() { }
        /// <summary>
        /// The modules are ignored here; in Unity they decide which stores the configuration
        /// targets.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = id;
            // Only a GooglePlay entry replaces the generic id here; Unity uses the id registered
            // for the store the app is running on.
            if (storeIDs != null) foreach (var kv in storeIDs) if (kv.Key == GooglePlay.Name) storeId = kv.Value;
            products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool approveNext;

        // Test hook: the next purchase goes through ProcessPurchase instead of being declined.
        public static void ApproveNextPurchaseForTest() { approveNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Every product gets a fixed price, currency and title, and is always available to
            // purchase; Unity fills metadata from the store's answer.
            var products = builder.products.ConvertAll(d => new Product(d, new ProductMetadata("$0.01", d.id, d.id, "USD", 0.01m)));
            Debug.Log("[IAP] initialised with " + products.Count + " products");
            // OnInitialized runs before Initialize returns here; in Unity it arrives later, once
            // the store has responded.
            listener.OnInitialized(new Store(listener, new ProductCollection(products.ToArray())), new Extensions());
        }

        private class Store : IStoreController
        {
            private readonly IStoreListener listener;
            public ProductCollection products { get; private set; }
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

            public void InitiatePurchase(Product product)
            {
                if (product == null) return;
                if (approveNext)
                {
                    approveNext = false;
                    Debug.Log("[IAP] purchase approved: " + product.definition.id);
                    // The returned result is ignored here; in Unity a Pending result keeps the
                    // transaction open until the purchase is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("[IAP] purchase declined: " + product.definition.id);
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                }
            }
        }

        private class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("[IAP] RestoreTransactions: nothing to restore");
                if (callback != null) callback(false);
            }
        }
    }
}
