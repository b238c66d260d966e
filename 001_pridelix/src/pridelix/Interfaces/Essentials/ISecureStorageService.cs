using System;

namespace pridelix.Interfaces.Essentials
{
    // The app's stored settings and account state (implemented by SecureStorageService).
    // partial: an area that adds a member to SecureStorageService declares it in its own part.
    public partial interface ISecureStorageService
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

        string InstallationDate { get; }

        void SaveInstallationDate(string datetime);

        void DeleteInstallationDate();
    }
}
