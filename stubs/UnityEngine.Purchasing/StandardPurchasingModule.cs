// Stand-in for UnityEngine.Purchasing.StandardPurchasingModule (Unity IAP): a plain stand-in; there is no store behind it.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        static StandardPurchasingModule s_instance;

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance()
        {
            if (s_instance == null) s_instance = new StandardPurchasingModule();
            return s_instance;
        }
    }
}
