// Stand-in for Plugin.InAppBilling (Plugin.InAppBilling package): a store that answers unpaid unless a test adds a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        Subscription
    }

    public enum PurchaseState
    {
        Purchased
    }

    public enum PurchaseError
    {
        UserCancelled
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message)
            : base(message)
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
        public DateTime TransactionDateUtc { get; set; }
    }

    public interface IInAppBilling
    {
        bool InTestingMode { get; set; }
        Task<bool> ConnectAsync();
        Task DisconnectAsync();
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
    }

    // Nobody buys on their own: PurchaseAsync throws UserCancelled unless a test queued a result with
    // EnqueuePurchaseResult, and GetPurchasesAsync lists only the queued results that were Purchased.
    public class InAppBillingImplementation : IInAppBilling
    {
        readonly object _lock = new object();
        readonly Queue<InAppBillingPurchase> _purchaseResults = new Queue<InAppBillingPurchase>();
        readonly List<InAppBillingPurchase> _purchases = new List<InAppBillingPurchase>();

        public bool InTestingMode { get; set; }

        // Product ids passed to PurchaseAsync, in order.
        public List<string> PurchaseRequests { get; } = new List<string>();

        // The next PurchaseAsync returns this purchase; a Purchased one is also added to the owned purchases.
        public void EnqueuePurchaseResult(InAppBillingPurchase purchase)
        {
            lock (_lock)
                _purchaseResults.Enqueue(purchase);
        }

        // Forgets owned purchases, queued results and recorded requests.
        public void Reset()
        {
            lock (_lock)
            {
                _purchases.Clear();
                _purchaseResults.Clear();
                PurchaseRequests.Clear();
                InTestingMode = false;
            }
        }

        public Task<bool> ConnectAsync() => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null)
        {
            lock (_lock)
            {
                PurchaseRequests.Add(productId);
                if (_purchaseResults.Count == 0)
                    return Task.FromException<InAppBillingPurchase>(
                        new InAppBillingPurchaseException(PurchaseError.UserCancelled, "The purchase was cancelled."));
                var purchase = _purchaseResults.Dequeue();
                if (purchase?.State == PurchaseState.Purchased)
                    _purchases.Add(purchase);
                return Task.FromResult(purchase);
            }
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            lock (_lock)
                return Task.FromResult<IEnumerable<InAppBillingPurchase>>(_purchases.ToList());
        }
    }

    public static class CrossInAppBilling
    {
        static readonly InAppBillingImplementation Instance = new InAppBillingImplementation();

        public static IInAppBilling Current => Instance;
    }
}
