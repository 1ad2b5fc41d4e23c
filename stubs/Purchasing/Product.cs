// Stand-in for Unity IAP's products (UnityEngine.Purchasing): definitions, store metadata and the collection a controller holds.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString ?? "";
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        /// <summary>The store's price as read now from UnityPurchasing.LocalizedPrices ("" when unknown).</summary>
        public ProductMetadata metadata
        {
            // Each read builds new metadata from the current price table, so a price added later
            // shows at once. Unity IAP's Product keeps the metadata the store supplied.
            get
            {
                string price;
                UnityPurchasing.LocalizedPrices.TryGetValue(definition.id, out price);
                return new ProductMetadata(price);
            }
        }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        public ProductCollection(List<Product> products)
        {
            all = products;
        }

        /// <summary>The product with that id (or store-specific id), or null.</summary>
        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id || p.definition.storeSpecificId == id);
        }
    }
}
