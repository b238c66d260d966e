using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Settings
{
    // The free trial counted from the installation date (SubscriptionService).
    public interface ISubscriptionService
    {
        // The trial's days left (0 or less once it has ended); the first call stores the installation date.
        int TrialDaysLeft();

        /// <summary>
        /// Async, unlike the other two members of this interface.
        /// </summary>
        Task<bool> ValidateExpiredTrial();

        void SetExpirationStatus();
    }
}
