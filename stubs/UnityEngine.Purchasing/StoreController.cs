// Stand-in for the store behind UnityEngine.Purchasing's IStoreController: every purchase fails as
// unpaid (PaymentDeclined) unless a test set StandardPurchasingModule.PayForTests.
using System;

namespace UnityEngine.Purchasing
{
    internal class StoreController : IStoreController
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(products.WithID(productId));
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!StandardPurchasingModule.PayForTests)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.transactionID = Guid.NewGuid().ToString("N");
            product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        /// <summary>Nothing is held back, so there is nothing left to confirm.</summary>
        public void ConfirmPendingPurchase(Product product)
        {
        }
    }
}
