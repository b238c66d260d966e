using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace pridelix.Services.Common
{
    // The dashboard tab view's colours for the light theme or the dark one.
    public class TabViewSettings
    {
        public Color TabContainerBackgroundColor { get; private set; }

        /// <summary>
        /// The colour changes only here, so call this again whenever the theme changes.
        /// </summary>
        public void Apply(bool darkTheme)
        {
            TabContainerBackgroundColor = Color.FromHex(darkTheme ? "#1C1C1E" : "#F7F7F7");
        }
    }

    /// <summary>
    /// The command runs nothing. Only its CanExecute matters, and it rereads the stored theme each
    /// time it is asked; 0 (nothing stored) means light.
    /// </summary>
    public static class ApplicationCommands
    {
        public const int DarkTheme = 1;

        // Can execute when the theme chosen in the settings (SecureStorageService.AppTheme) is the dark one.
        public static ICommand AppDefinedTheme { get; } = new Command(() => { }, () => Preferences.Get(Helpers.Constants.Key_APP_THEME, 0) == DarkTheme);
    }
}
