// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing); the billing service is not rebuilt.
// It answers unpaid: a purchase fails and no product has a receipt, unless a test's own call sets paying.
// It knows no prices.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete, Pending }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : List<KeyValuePair<string, string>>
    {
        public void Add(string id, string store) { Add(new KeyValuePair<string, string>(id, store)); }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store IDs are ignored and the store-specific id is always the product id; Unity
            // takes it from the IDs entry for the store in use.
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString = string.Empty, isoCurrencyCode = string.Empty;
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public string receipt;

        public bool hasReceipt { get { return receipt != null; } }
    }

    public class ProductCollection
    {
        internal List<Product> all;

        public Product WithID(string id) { return all.Find(product => product.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        // Set by a test's own call only: then a purchase is paid.
        public static bool paying;

        // The receipts of the non-consumables bought, by product id, kept for the next Initialize.
        public static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            store.products.all = builder.products.ConvertAll(definition =>
                new Product { definition = definition, receipt = receipts.GetValueOrDefault(definition.id) });
            // OnInitialized is called at once, inside Initialize; Unity calls it later, once the
            // store answers.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                if (!paying)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.receipt = Guid.NewGuid().ToString();
                if (product.definition.type == ProductType.NonConsumable) receipts[product.definition.id] = product.receipt;
                // ProcessPurchase runs at once and its result is ignored, whereas Unity keeps a
                // Pending purchase open until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (string id in receipts.Keys) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = products.WithID(id) });
                callback(true);
            }
        }
    }
}
