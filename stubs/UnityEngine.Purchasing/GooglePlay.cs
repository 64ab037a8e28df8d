// Stand-in for UnityEngine.Purchasing.GooglePlay (Unity IAP): the store's name.
namespace UnityEngine.Purchasing
{
    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
