// Stand-in for UnityEngine.Purchasing.IExtensionProvider (Unity IAP): the interface only.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
