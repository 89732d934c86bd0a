// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: it answers UNPAID. Initialize hands the listener a
// store controller at once; each InitiatePurchase fails with PurchaseFailureReason.PaymentDeclined. Only a test's own
// call to UnityPurchasing.PayNextPurchaseForTest() makes the next one purchase pay (cleared after it and on Host reset).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static bool payNextPurchase;
        private static int transactionCount;

        static UnityPurchasing()
        {
            UnityEngine.Host.ResetHooks += Reset;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(new StoreController(listener, builder.Products), new ExtensionProvider());
        }

        // Test-only: the next purchase (one) is paid instead of declined.
        public static void PayNextPurchaseForTest()
        {
            payNextPurchase = true;
        }

        private static void Reset()
        {
            payNextPurchase = false;
            transactionCount = 0;
        }

        private sealed class StoreController : IStoreController
        {
            private readonly IStoreListener listener;
            private readonly List<ProductDefinition> products;

            public StoreController(IStoreListener listener, List<ProductDefinition> products)
            {
                this.listener = listener;
                this.products = new List<ProductDefinition>(products);
            }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition definition = products.Find(p => p.id == productId);
                if (definition == null)
                {
                    listener.OnPurchaseFailed(new Product(new ProductDefinition(productId), null, null),
                        PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!payNextPurchase)
                {
                    listener.OnPurchaseFailed(new Product(definition, null, null), PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNextPurchase = false;
                transactionCount++;
                string transactionId = "TEST-TRANSACTION-" + transactionCount;
                string receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + transactionId
                    + "\",\"Payload\":\"" + productId + "\"}";
                listener.ProcessPurchase(new PurchaseEventArgs(new Product(definition, receipt, transactionId)));
            }
        }

        private sealed class ExtensionProvider : IExtensionProvider
        {
        }
    }
}
