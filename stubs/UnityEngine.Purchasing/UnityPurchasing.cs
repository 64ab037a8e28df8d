// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP): a plain stand-in that answers unpaid: the store opens
// with the products offered, and every purchase started is declined (OnPurchaseFailed), so nothing is ever paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new Store(listener, builder.products), new NoExtensions());
        }

        sealed class Store : IStoreController
        {
            readonly IStoreListener m_listener;
            readonly List<ProductDefinition> m_products;
            public Store(IStoreListener listener, List<ProductDefinition> products) { m_listener = listener; m_products = products; }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition d = m_products.Find(p => p.id == productId);
                if (d == null) m_listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
                else m_listener.OnPurchaseFailed(new Product(d), PurchaseFailureReason.PaymentDeclined);
            }
        }

        sealed class NoExtensions : IExtensionProvider { }
    }
}
