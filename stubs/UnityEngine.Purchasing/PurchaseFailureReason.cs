// Stand-in for UnityEngine.Purchasing.PurchaseFailureReason (Unity IAP): a plain enum.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
}
