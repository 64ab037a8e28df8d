// Stand-in for UnityEngine.Purchasing.IStoreController (Unity IAP): the interface only; the stand-in's initialization never succeeds, so no controller is ever handed out.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }
}
