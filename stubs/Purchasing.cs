// Stand-in for Unity IAP (UnityEngine.Purchasing), the in-app store. It is a billing service, so it
// answers unpaid: only a test's own StoreStandIn.MarkPaid makes a product's purchase go through.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module argument is ignored here, while Unity IAP uses it to choose the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // The store is ready on the next frame, with the products added so far.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<ProductDefinition> definitions = new List<ProductDefinition>(builder.products);
            // Initialization always succeeds here, whereas Unity IAP can call OnInitializeFailed
            // instead.
            UnityHost.NextFrame(() =>
            {
                StandInStore store = new StandInStore(listener, definitions);
                listener.OnInitialized(store, store);
            });
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    /// <summary>The ready store: controller and extensions (the App Store's restore) in one.</summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            List<Product> all = new List<Product>();
            foreach (ProductDefinition d in definitions)
            {
                // Price strings are empty unless a test sets one, whereas Unity IAP fills them
                // from the store.
                all.Add(new Product(d, new ProductMetadata(StoreStandIn.PriceOf(d.id))));
            }
            products = new ProductCollection(all.ToArray());
        }

        // Answers on the next frame: bought if a test marked the product paid, else cancelled.
        public void InitiatePurchase(string productId)
        {
            Product product = Array.Find(products.all, p => p.definition.id == productId);
            bool paid = product != null && StoreStandIn.IsPaid(productId);
            UnityHost.NextFrame(() =>
            {
                if (paid)
                {
                    // The Pending or Complete result is ignored here, whereas in Unity IAP a
                    // Pending purchase stays open until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        // Restores the paid products that stay bought (not consumables), then reports success.
        public void RestoreTransactions(Action<bool> callback)
        {
            UnityHost.NextFrame(() =>
            {
                foreach (Product p in products.all)
                {
                    if (p.definition.type != ProductType.Consumable && StoreStandIn.IsPaid(p.definition.id))
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs(p));
                    }
                }
                // This always reports true, while Unity IAP passes false when restoring fails.
                callback(true);
            });
        }
    }

    /// <summary>Test-only: the store account's paid products and the prices it shows. Cleared by UnityHost.Reset.</summary>
    public static class StoreStandIn
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

        static StoreStandIn()
        {
            UnityHost.AddResetAction(() =>
            {
                paid.Clear();
                prices.Clear();
            });
        }

        public static void MarkPaid(string productId)
        {
            paid.Add(productId);
        }

        public static void SetPrice(string productId, string price)
        {
            prices[productId] = price;
        }

        internal static bool IsPaid(string productId)
        {
            return paid.Contains(productId);
        }

        internal static string PriceOf(string productId)
        {
            string price;
            return prices.TryGetValue(productId, out price) ? price : string.Empty;
        }
    }
}
