// Stand-in for UnityEngine.Purchasing.Product (Unity IAP): a plain holder of a product's definition; nothing is ever bought, so there is no receipt.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; }

        public string receipt { get { return null; } }
    }
}
