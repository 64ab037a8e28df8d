// Stand-in for UnityEngine.Purchasing.IStoreController (Unity IAP): the interface only; the stand-in store declines every purchase.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }
}
