using System;
using System.Globalization;
using System.Threading.Tasks;
using pridelix.Helpers.Settings;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Settings;

namespace pridelix.Services.Subscription
{
    // The free trial runs ConfigurationSettings.AppTrialDays days from the stored installation date.
    public class SubscriptionService : ISubscriptionService
    {
        readonly ISecureStorageService _secureStorageService;

        public SubscriptionService(ISecureStorageService secureStorageService)
        {
            _secureStorageService = secureStorageService;
        }

        // The installation date is saved on the first call (round-trip "o" format).
        public int TrialDaysLeft()
        {
            if (string.IsNullOrEmpty(_secureStorageService.InstallationDate))
                _secureStorageService.SaveInstallationDate(DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            var installed = DateTime.Parse(_secureStorageService.InstallationDate, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            // TotalDays is truncated toward zero. For example, with AppTrialDays 14, an install
            // 2.9 days ago gives 14 - 2 = 12. After expiry the result is negative.
            return ConfigurationSettings.AppTrialDays - (int)(DateTime.UtcNow - installed.ToUniversalTime()).TotalDays;
        }

        /// <summary>
        /// The trial counts as expired once no whole day remains, so 0 days left already counts.
        /// </summary>
        public Task<bool> ValidateExpiredTrial() => Task.FromResult(TrialDaysLeft() <= 0);

        // The person has seen the trial-expired notice.
        public void SetExpirationStatus()
        {
            _secureStorageService.ShowExpiredTrialBannerDate = DateTime.UtcNow;
        }
    }
}
