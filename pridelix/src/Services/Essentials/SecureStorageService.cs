/*
 * Keeps app settings and credentials on the device. Flags, counters and dates go to preferences,
 * and the login email and password go to secure storage. Preference reads use the static
 * Xamarin.Essentials.Preferences, while writes go through the injected IPreferences. Secure
 * storage is used through its static API throughout. Some writes depend on the device type: the
 * DALDEFEN credentials are saved only on tablets, and the visit count and rate-dialog date only on
 * other devices.
 */
using pridelix.Interfaces.Essentials;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials.Interfaces;
using static pridelix.Helpers.Constants;

namespace pridelix.Services.Essentials
{
    public partial class SecureStorageService : ISecureStorageService
    {
        readonly IPreferences Preferences;
        readonly ISecureStorage SecureStorage;
        /// <summary>
        /// Preference key for the install date, which is stored as the string given and removed by
        /// DeleteInstallationDate.
        /// </summary>
        private const string FirstInstallEverDateTime = "FirstInstallEverDateTime";

        public SecureStorageService(IPreferences preferences, ISecureStorage secureStorage)
        {
            Preferences = preferences;
            SecureStorage = secureStorage;
        }

        /// <summary>
        /// Reads 0 when the key was never written, as AppTheme does.
        /// </summary>
        public int FontSizeType { get => Xamarin.Essentials.Preferences.Get(Key_FONT_SIZE, 0); set => Preferences.Set(Key_FONT_SIZE, value); }
        public string SubscriptionId { set => Preferences.Set(Key_SUBSCRIPTION_ID, value); }
        public bool CrosswordAutocheck { get => Xamarin.Essentials.Preferences.Get(Key_CROSSWORD_AUTOCHECK, false); set => Preferences.Set(Key_CROSSWORD_AUTOCHECK, value); }
        public int AppTheme { get => Xamarin.Essentials.Preferences.Get(Key_APP_THEME, 0); set => Preferences.Set(Key_APP_THEME, value); }
        public bool HasValidSubscription { get => Xamarin.Essentials.Preferences.Get(Key_HAS_VALID_SUBSCRIPTION, false); set => Preferences.Set(Key_HAS_VALID_SUBSCRIPTION, value); }
        public bool SubscriptionSynced { set => Preferences.Set(Key_SUBSCRIPTION_SYNCED, value); }
        public bool ShowCrosswordClock { get => Xamarin.Essentials.Preferences.Get(Key_CROSSWORD_CLOCK, false); set => Preferences.Set(Key_CROSSWORD_CLOCK, value); }
        public DateTime ValidateSubscriptionDate { set => Preferences.Set(Key_VALIDATE_SUBSCRIPTION, value); }
        public DateTime ShowExpiredTrialBannerDate { set => Preferences.Set(KEY_SHOW_EXPIRED_TRIAL_BANNER, value); }
        public DateTime UpdateAppDialogShowDate { set => Preferences.Set(KEY_SHOW_UPDATE_APP_DIALOG, value); }
        public string AppSessionStatus { set => Preferences.Set(SessionStatus, value); }
        public string PaidSubscriptionStatus { set => Preferences.Set(PaidSubscriptionDetails, value); }

        public string Username
        {
            // Waits synchronously for the secure storage read and gives whatever GetAsync returns
            // for the key.
            get => Xamarin.Essentials.SecureStorage.GetAsync(Key_EMAIL).GetAwaiter().GetResult();
            // The write task is not awaited; the setter returns as soon as the write has started.
            set => Xamarin.Essentials.SecureStorage.SetAsync(Key_EMAIL, value).ConfigureAwait(false);
        }
        public string Password
        {
            get => Xamarin.Essentials.SecureStorage.GetAsync(Key_PASSWORD).GetAwaiter().GetResult();
            set => Xamarin.Essentials.SecureStorage.SetAsync(Key_PASSWORD, value).ConfigureAwait(false);
        }

        public string DALDEFENUsername
        {
            set
            {
                // The value is stored only on the tablet form factor; on other devices the setter
                // does nothing.
                if (App.AppIsTabletFormFactor)
                {
                    Xamarin.Essentials.SecureStorage.SetAsync(Key_DALDEFEN_EMAIL, value).ConfigureAwait(false);
                }
            }
        }
        public string DALDEFENPassword
        {
            set
            {
                if (App.AppIsTabletFormFactor)
                {
                    Xamarin.Essentials.SecureStorage.SetAsync(Key_DALDEFEN_PASSWORD, value).ConfigureAwait(false);
                }
            }
        }

        public int TotalOfVisits
        {
            get => Xamarin.Essentials.Preferences.Get(Key_VISITS, 0);
            set
            {
                // Writes are dropped on tablets, while the getter still reads the stored value, or
                // 0 if none was saved.
                if (!App.AppIsTabletFormFactor)
                {
                    Preferences.Set(Key_VISITS, value);
                }
            }
        }

        public DateTime ShowRateDialogDate
        {
            // DateTime.MinValue comes back when no date was saved, as on tablets, where the setter
            // never writes.
            get => Xamarin.Essentials.Preferences.Get(KEY_SHOW_RATE_DIALOG, DateTime.MinValue);
            set
            {
                if (!App.AppIsTabletFormFactor)
                {
                    Preferences.Set(KEY_SHOW_RATE_DIALOG, value);
                }
            }
        }

        public void SaveInstallationDate(string datetime)
        {
            Preferences.Set(FirstInstallEverDateTime, datetime);
        }

        public void DeleteInstallationDate()
        {
            Preferences.Remove(FirstInstallEverDateTime);
        }

        private async Task<int> RetrieveCurrentNumberOfVisits()
        {
            // The count is read from secure storage under the same key that TotalOfVisits uses in
            // preferences. A missing or empty value counts as 0, and non-numeric text makes
            // int.Parse throw.
            var currentNumberOfVisits = await Xamarin.Essentials.SecureStorage.GetAsync(Key_VISITS);
            return string.IsNullOrEmpty(currentNumberOfVisits)
                ? 0
                : int.Parse(currentNumberOfVisits);
        }

        private async Task<bool> ValidateUserCredentials()
        {
            var loginMode = await Xamarin.Essentials.SecureStorage.GetAsync(PaidSubscriptionLogin);
            // A missing or empty value means false. Any other text goes to bool.Parse, which
            // accepts only True or False, ignoring case and surrounding whitespace, and throws
            // otherwise.
            return string.IsNullOrEmpty(loginMode)
                ? false
                : bool.Parse(loginMode);
        }
    }
}
