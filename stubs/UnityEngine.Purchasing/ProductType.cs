// Stand-in for UnityEngine.Purchasing.ProductType (Unity IAP): a plain enum.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
}
