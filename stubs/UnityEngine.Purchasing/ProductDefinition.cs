// Stand-in for UnityEngine.Purchasing.ProductDefinition (Unity IAP): a plain holder of a product's id.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; }

        public string id { get; }
    }
}
