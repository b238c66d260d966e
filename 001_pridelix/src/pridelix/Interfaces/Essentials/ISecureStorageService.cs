using System;

namespace pridelix.Interfaces.Essentials
{
    // The app's stored settings and account state (implemented by SecureStorageService).
    // partial: an area that adds a member to SecureStorageService declares it in its own part.
    public partial interface ISecureStorageService
    {
        int FontSizeType { set; }
        string SubscriptionId { set; }
        bool CrosswordAutocheck { set; }
        int AppTheme { set; }
        bool HasValidSubscription { get; set; }
        bool SubscriptionSynced { set; }
        bool ShowCrosswordClock { set; }
        DateTime ValidateSubscriptionDate { set; }
        DateTime ShowExpiredTrialBannerDate { set; }
        DateTime UpdateAppDialogShowDate { set; }
        string AppSessionStatus { set; }
        string PaidSubscriptionStatus { set; }
        string Username { set; }
        string Password { set; }
        string DALDEFENUsername { set; }
        string DALDEFENPassword { set; }
        int TotalOfVisits { set; }
        DateTime ShowRateDialogDate { set; }

        string InstallationDate { get; }

        void SaveInstallationDate(string datetime);

        void DeleteInstallationDate();
    }
}
