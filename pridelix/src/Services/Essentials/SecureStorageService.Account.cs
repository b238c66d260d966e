/*
 * Account state in device storage: the login flag is read by waiting synchronously on
 * ValidateUserCredentials and written as "True" or "False" under PaidSubscriptionLogin.
 */
using static pridelix.Helpers.Constants;

namespace pridelix.Services.Essentials
{
    public partial class SecureStorageService
    {
        public bool IsLoggedIn
        {
            get => ValidateUserCredentials().GetAwaiter().GetResult();
            set => Xamarin.Essentials.SecureStorage.SetAsync(PaidSubscriptionLogin, value.ToString()).ConfigureAwait(false);
        }

        // The date SaveInstallationDate stored (null before the first save).
        public string InstallationDate => Xamarin.Essentials.Preferences.Get(FirstInstallEverDateTime, null);
    }
}
