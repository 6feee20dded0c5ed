// Stand-in for UnityEngine.Purchasing's UnityPurchasing, ConfigurationBuilder and
// StandardPurchasingModule: the store starts at once with the declared products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        /// <summary>
        /// For tests only: when true, InitiatePurchase pays (ProcessPurchase is called) instead of
        /// failing with PaymentDeclined. The game and the start never set it.
        /// </summary>
        public static bool PayForTests = false;

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = new List<Product>();
            // No store quotes a price here: each price is left empty.
            foreach (var definition in builder.products)
            {
                products.Add(new Product(definition, new ProductMetadata("")));
            }
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }
    }
}
