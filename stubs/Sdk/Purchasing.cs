// Stand-in for Unity IAP (UnityEngine.Purchasing): no store; purchases answer unpaid unless a test switches them on.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    /// <summary>
    /// The library's enum also has Pending, which is missing here; this stub ignores the value that
    /// ProcessPurchase returns.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        // No store here, so there is no localized price to show.
        public string localizedPriceString { get { return "-"; } }

        internal ProductMetadata()
        {
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// This is always true here, whereas a store reports whether the product can be bought.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        internal Product(string id)
        {
            definition = new ProductDefinition(id);
            metadata = new ProductMetadata();
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public static class UnityPurchasing
    {
        public static bool deliverPurchasesForTests;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, builder.ids.ConvertAll(id => new Product(id)).ToArray());
            // Initialization always succeeds one frame later, and OnInitializeFailed is never
            // called; InitializationFailureReason has no values here.
            Engine.NextFrame(() => listener.OnInitialized(controller, controller));
        }

        sealed class StoreController : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; private set; }

            internal StoreController(IStoreListener listener, Product[] all)
            {
                this.listener = listener;
                products = new ProductCollection(all);
            }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Purchase asked: " + (product == null ? "null" : product.definition.id));
                Engine.NextFrame(() =>
                {
                    if (deliverPurchasesForTests && product != null)
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                    }
                });
            }

            public void InitiatePurchase(string productId)
            {
                // An unknown id gives null from WithID, so the purchase fails with null as the
                // product even when deliverPurchasesForTests is on.
                InitiatePurchase(products.WithID(productId));
            }
        }
    }
}
