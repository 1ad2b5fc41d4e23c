// Stand-in for Unity IAP's billing set-up (UnityEngine.Purchasing): initialises at once; the store never charges nor restores.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule module = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return module;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store's catalogue that the host may fill: product id -> localized price string.</summary>
        public static readonly Dictionary<string, string> LocalizedPrices = new Dictionary<string, string>();

        /// <summary>Hands the listener, at once, a controller holding the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("IAP Initialize " + builder.products.Count + " products");
            listener.OnInitialized(new StoreController(new ProductCollection(builder.products)), new Extensions());
        }

        private class StoreController : IStoreController
        {
            public ProductCollection products { get; private set; }

            public StoreController(ProductCollection products)
            {
                this.products = products;
            }
        }

        private class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            /// <summary>Nothing was ever bought here, so restoring reports failure at once.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("IAP RestoreTransactions");
                callback(false);
            }
        }
    }
}
