// Stand-in for Plugin.StoreReview (Plugin.StoreReview package): review requests are recorded, nothing is shown.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        Task RequestReview(bool testMode);
    }

    public class StoreReviewImplementation : IStoreReview
    {
        // The testMode argument of each RequestReview call, in order.
        public List<bool> ReviewRequests { get; } = new List<bool>();

        public Task RequestReview(bool testMode)
        {
            lock (ReviewRequests)
                ReviewRequests.Add(testMode);
            return Task.CompletedTask;
        }
    }

    public static class CrossStoreReview
    {
        static readonly StoreReviewImplementation Instance = new StoreReviewImplementation();

        public static IStoreReview Current => Instance;
    }
}
