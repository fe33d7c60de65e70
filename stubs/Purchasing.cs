// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises, and every purchase fails
// as unpaid. Only a test's own call sets it to pay.
using System;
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
        PaymentDeclined
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> products = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Off: every purchase fails as unpaid. Only tests set it.</summary>
        public static bool paysForTests;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Console.WriteLine("Store: initialised with " + string.Join(", ", builder.products));
            // OnInitialized runs at once with null for the extensions; Unity IAP initialises
            // asynchronously and passes an extension provider.
            listener.OnInitialized(new Store(listener, builder.products), null);
        }

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            readonly List<string> products;

            public Store(IStoreListener listener, List<string> products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(string productId)
            {
                var product = new Product { definition = new ProductDefinition { id = productId } };
                if (paysForTests && products.Contains(productId))
                {
                    Console.WriteLine("Store: " + productId + " paid");
                    // The result of ProcessPurchase is ignored; in Unity IAP a Pending result
                    // keeps the purchase pending.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    Console.WriteLine("Store: " + productId + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
