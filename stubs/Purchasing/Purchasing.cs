// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: the store initializes with the products it
// is given and answers every purchase unpaid (failed), unless a test sets it to pay. Not Unity's code; written for
// this project.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }
    }

    public class Product
    {
        public Product(string id)
        {
            definition = new ProductDefinition(id);
        }

        public ProductDefinition definition { get; private set; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        /// <summary>
        /// Called only for a paid purchase.
        /// </summary>
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            productIds.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool paying;

        static UnityPurchasing()
        {
            // A fresh world has the store refusing payment again.
            EngineHost.OnReset += () => paying = false;
        }

        /// <summary>
        /// Initializes at once: the listener gets its store controller for the builder's products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StoreController(listener, builder.productIds));
        }

        /// <summary>
        /// The stand-in's own, for tests only (no start, setting or game class calls it): true makes the store
        /// pay for purchases until the world is reset; false makes it refuse them again.
        /// </summary>
        public static void SetPaidForTests(bool paid)
        {
            paying = paid;
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            readonly List<string> productIds;

            public StoreController(IStoreListener listener, List<string> productIds)
            {
                this.listener = listener;
                this.productIds = new List<string>(productIds);
            }

            public void InitiatePurchase(string productId)
            {
                Product product = new Product(productId);
                if (!productIds.Contains(productId))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!paying)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
        }
    }
}
