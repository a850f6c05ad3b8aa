// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initializes with the registered products, and every purchase answers unpaid (PaymentDeclined) unless a test has allowed it with UnityPurchasing.AllowNextPurchaseForTests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum AppStore { NotSpecified, GooglePlay, AppleAppStore }
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        internal ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
    }

    /// <summary>No store answers here, so no localized price is known: the price is 0 with an empty price string.</summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; } = "";
        /// <summary>
        /// This is always USD in this stub, while Unity reads the currency from the store.
        /// </summary>
        public string isoCurrencyCode { get; internal set; } = "USD";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> m_Products;
        internal ProductCollection(IEnumerable<Product> products) { m_Products = products.ToList(); }
        public Product WithID(string id) { return m_Products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        internal AppStore appStore { get; private set; }
        public static StandardPurchasingModule Instance(AppStore androidStore) { return new StandardPurchasingModule { appStore = androidStore }; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
        internal AppStore m_Store;
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder { m_Store = (first as StandardPurchasingModule)?.appStore ?? AppStore.NotSpecified };
        }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is ignored, so consumables and other product types behave alike
            // when purchased.
            if (!string.IsNullOrEmpty(id) && !m_Products.Any(p => p.id == id)) m_Products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static readonly HashSet<string> s_Allowed = new HashSet<string>();

        /// <summary>Initializes the stand-in store with the builder's products (fails with NoProductsAvailable when there are none).</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Unity initializes asynchronously and calls the listener later. Here OnInitialized or
            // OnInitializeFailed runs before Initialize returns.
            if (builder.m_Products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            var store = new StandInStoreController(listener, builder);
            listener.OnInitialized(store, store);
        }

        /// <summary>For tests only: the next purchase of this product is paid (the store hands out a receipt). Nothing else calls this.</summary>
        public static void AllowNextPurchaseForTests(string productId) { lock (s_Allowed) s_Allowed.Add(productId); }

        internal static bool TakeAllowance(string productId) { lock (s_Allowed) return s_Allowed.Remove(productId); }
    }

    /// <summary>The billing stand-in: a purchase is declined unless a test allowed it.</summary>
    sealed class StandInStoreController : IStoreController, IExtensionProvider
    {
        readonly IStoreListener m_Listener;
        readonly AppStore m_Store;
        public ProductCollection products { get; }

        internal StandInStoreController(IStoreListener listener, ConfigurationBuilder builder)
        {
            m_Listener = listener;
            m_Store = builder.m_Store;
            products = new ProductCollection(builder.m_Products.Select(d => new Product(d)));
        }

        public void InitiatePurchase(string productId)
        {
            Product p = products.WithID(productId);
            if (p == null) { m_Listener.OnPurchaseFailed(new Product(new ProductDefinition(productId)), PurchaseFailureReason.ProductUnavailable); return; }
            Purchase(p);
        }

        void Purchase(Product product)
        {
            if (!UnityPurchasing.TakeAllowance(product.definition.id))
            {
                Debug.Log("IAP stand-in: purchase of " + product.definition.id + " not paid");
                m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            string tx = Guid.NewGuid().ToString("N");
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            string inner = JsonUtility.ToJson(new StandInPurchaseData { orderId = tx, packageName = Application.identifier, productId = product.definition.storeSpecificId, purchaseTime = now, purchaseState = 0, purchaseToken = tx });
            // The signature is empty, unlike a Google Play receipt, which carries a signature from
            // the store.
            string payload = JsonUtility.ToJson(new StandInPayload { json = inner, signature = "" });
            product.transactionID = tx;
            product.receipt = JsonUtility.ToJson(new StandInReceipt { Store = m_Store == AppStore.GooglePlay ? "GooglePlay" : m_Store.ToString(), TransactionID = tx, Payload = payload });
            // The returned PurchaseProcessingResult is ignored. Unity keeps a Pending purchase and
            // delivers it again on the next initialization until ConfirmPendingPurchase is called;
            // here nothing is kept, and confirming only logs.
            m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void ConfirmPendingPurchase(Product product) { Debug.Log("IAP stand-in: purchase of " + product?.definition.id + " confirmed"); }

        [Serializable] class StandInPurchaseData { public string orderId; public string packageName; public string productId; public long purchaseTime; public int purchaseState; public string purchaseToken; }
        [Serializable] class StandInPayload { public string json; public string signature; }
        [Serializable] class StandInReceipt { public string Store; public string TransactionID; public string Payload; }
    }
}
