// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP): a plain stand-in that answers unpaid: no store is available, so initialization always fails with PurchasingUnavailable and no controller (hence no purchase) ever exists.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        }
    }
}
