using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Settings
{
    // The free trial counted from the installation date (SubscriptionService).
    public interface ISubscriptionService
    {
        Task<bool> ValidateExpiredTrial();

        void SetExpirationStatus();
    }
}
