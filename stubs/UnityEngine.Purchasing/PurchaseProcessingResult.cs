// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult (Unity IAP): a plain enum.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete }
}
