namespace pridelix.Services.Essentials
{
    public partial class SecureStorageService
    {
        // The date SaveInstallationDate stored (null before the first save).
        public string InstallationDate => Xamarin.Essentials.Preferences.Get(FirstInstallEverDateTime, null);
    }
}
