// Stand-in for the in-app purchasing store (UnityEngine.Purchasing): no store is reached. Initialize
// hands the listener a controller with the products that were added. A purchase answers unpaid
// (OnPurchaseFailed, PaymentDeclined) unless a test's own call has set Pays, and only then
// ProcessPurchase. No start, setting or example sets Pays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    /// <summary>Store-specific product ids, by store name.</summary>
    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, string store) { ids[store] = id; }
        public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        internal ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Always true here; the real store reports for each product whether it can be bought.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId;
            // Only the GooglePlay id is used; ids given for other stores are ignored.
            if (storeIDs == null || !storeIDs.ids.TryGetValue(GooglePlay.Name, out storeId)) storeId = id;
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeId, type = type } });
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public static class UnityPurchasing
    {
        /// <summary>Whether purchases are paid; false unless a test sets it.</summary>
        public static bool Pays;

        internal static void Reset() { Pays = false; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.products);
            // The listener is told synchronously, before Initialize returns; the real store
            // answers later.
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        readonly List<Product> owned = new List<Product>();

        public Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            // Unless Pays is set, every purchase is declined at once; the real store opens its
            // purchase flow.
            if (!UnityPurchasing.Pays)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            if (product.definition.type != ProductType.Consumable) owned.Add(product);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() { return (T)(object)this; }

        // Hands the products already owned to the listener again.
        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (Product product in owned) listener.ProcessPurchase(new PurchaseEventArgs(product));
            callback(true);
        }
    }
}

namespace UnityEngine.Purchasing.Extension { }
