// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs (Unity IAP): a plain holder of the bought product; the stand-in never makes one, as no purchase succeeds.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }
}
