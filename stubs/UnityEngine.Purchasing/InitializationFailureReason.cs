// Stand-in for UnityEngine.Purchasing.InitializationFailureReason (Unity IAP): a plain enum.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { }
}
