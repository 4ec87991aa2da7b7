// Stand-in for Unity IAP (UnityEngine.Purchasing) and the IAP sample's Purchaser (CompleteProject): a
// billing stand-in with no store. m_StoreController stays null unless a test sets it, and every
// purchase is refused: nothing is granted.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        public ProductCollection(params Product[] products)
        {
            all = new List<Product>(products);
        }

        /// <summary>The product with that id, or null.</summary>
        public Product WithID(string id)
        {
            return all.Find(p => p.id == id);
        }
    }

    public class Product
    {
        public readonly string id;
        public readonly ProductMetadata metadata;

        public Product(string id, ProductMetadata metadata)
        {
            this.id = id;
            this.metadata = metadata;
        }
    }

    public class ProductMetadata
    {
        public readonly string localizedPriceString;

        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }
}

namespace CompleteProject
{
    using UnityEngine.Purchasing;

    public class Purchaser : MonoBehaviour
    {
        public static IStoreController m_StoreController;

        public void BuyConsumable(string productId)
        {
            Debug.Log("Purchase of " + productId + " not made: there is no store");
        }
    }
}
