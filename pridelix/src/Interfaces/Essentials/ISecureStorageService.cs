/*
 * Contract for persisted app state. Several members have only a setter, so through this interface
 * those values can be stored but not read back.
 */
using System;

namespace pridelix.Interfaces.Essentials
{
    // The app's stored settings and account state (implemented by SecureStorageService).
    public interface ISecureStorageService
    {
        int FontSizeType { get; set; }
        string SubscriptionId { set; }
        bool CrosswordAutocheck { get; set; }
        int AppTheme { get; set; }
        bool HasValidSubscription { get; set; }
        bool SubscriptionSynced { set; }
        bool ShowCrosswordClock { get; set; }
        DateTime ValidateSubscriptionDate { set; }
        DateTime ShowExpiredTrialBannerDate { set; }
        DateTime UpdateAppDialogShowDate { set; }
        string AppSessionStatus { set; }
        string PaidSubscriptionStatus { set; }
        string Username { get; set; }
        string Password { get; set; }
        string DALDEFENUsername { set; }
        string DALDEFENPassword { set; }
        int TotalOfVisits { get; set; }
        DateTime ShowRateDialogDate { get; set; }

        // True after a web-account login, false after logout (SecureStorage key PaidSubscriptionLogin).
        bool IsLoggedIn { get; set; }

        /// <summary>
        /// The installation date is kept as a string. SaveInstallationDate writes it and
        /// DeleteInstallationDate removes it. ISubscriptionService counts the free trial from this
        /// date.
        /// </summary>
        string InstallationDate { get; }

        void SaveInstallationDate(string datetime);

        void DeleteInstallationDate();
    }
}
