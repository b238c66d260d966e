/*
 * Loads the person's stored settings (theme, font size, crossword autocheck and clock) into the
 * view model when it is built, and turns the page's button presses into new values. Each button
 * passes its choice as a numeric string, which a command parses and writes into a property. The
 * theme and autocheck choices then run ThemeChangeCommand or CheckedChangeCommand, and the clock
 * choice is written back through OnShowClockChanged. ApplyTheme swaps the light or dark resource
 * dictionary of the running application.
 */
using System.Linq;
using System.Windows.Input;
using pridelix.AppResources.AppStyles;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using pridelix.Services.Common;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace pridelix.ViewModels.Common
{
    // The settings kept in ISecureStorageService: read back when the page is built, stored when the person changes them.
    public partial class SettingsViewModel
    {
        /// <summary>
        /// The stored font size codes; a stored value outside 0 to 3 leaves all four size flags
        /// false.
        /// </summary>
        public const int SmallFontSize = 0, MediumFontSize = 1, LargeFontSize = 2, ExtraLargeFontSize = 3;

        public SettingsViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ISecureStorageService secureStorageService,
            IAuthenticationService authenticationService, ISubscriptionService subscriptionService)
            : base(navigationService, pageDialogService, dialogService, analyticsService, secureStorageService, authenticationService, subscriptionService)
        {
            SecureStorageService = secureStorageService;

            SelectedTheme = secureStorageService.AppTheme;
            var fontSize = secureStorageService.FontSizeType;
            // The size flags are set through their backing fields here, so no change notice is
            // raised while the view model is still being built.
            _isSmallSelected = fontSize == SmallFontSize;
            _isMediumSelected = fontSize == MediumFontSize;
            _isLargeSelected = fontSize == LargeFontSize;
            _isExtraLargeSelected = fontSize == ExtraLargeFontSize;
            // Stored booleans become 1 or 0, the same codes the buttons pass.
            AutocheckCrossword = secureStorageService.CrosswordAutocheck ? 1 : 0;
            ShowClock = secureStorageService.ShowCrosswordClock ? 1 : 0;

            // The page's buttons: each passes the value the person picks.
            ChooseThemeCommand = new Command<string>(value =>
            {
                // int.Parse throws on a parameter that is not a number, so each button's parameter
                // has to be a digit string.
                SelectedTheme = int.Parse(value);
                ThemeChangeCommand.Execute(null);
            });
            ChooseFontSizeCommand = new Command<string>(value =>
            {
                var size = int.Parse(value);
                // For a value from 0 to 3 exactly one flag turns true; for example, "2" sets only
                // IsLargeSelected.
                IsSmallSelected = size == SmallFontSize;
                IsMediumSelected = size == MediumFontSize;
                IsLargeSelected = size == LargeFontSize;
                IsExtraLargeSelected = size == ExtraLargeFontSize;
                // An empty property name tells bindings that every property may have changed, so
                // all size-dependent values are read again.
                OnPropertyChanged(string.Empty);
            });
            ChooseAutocheckCommand = new Command<string>(value =>
            {
                AutocheckCrossword = int.Parse(value);
                CheckedChangeCommand.Execute(null);
            });
            ChooseClockCommand = new Command<string>(value => ShowClock = int.Parse(value));
        }

        public ICommand ChooseThemeCommand { get; }

        public ICommand ChooseFontSizeCommand { get; }

        public ICommand ChooseAutocheckCommand { get; }

        public ICommand ChooseClockCommand { get; }

        // The crossword page starts with the stored clock choice.
        partial void OnShowClockChanged(int value)
        {
            // Only 1 is stored as showing the clock; any other value stores false.
            SecureStorageService.ShowCrosswordClock = value == 1;
        }

        // Puts the chosen theme's dictionary (ApplicationCommands.DarkTheme = dark, else light) in place of the other one.
        public static void ApplyTheme(int theme)
        {
            var dictionaries = Application.Current.Resources.MergedDictionaries;
            // ToList copies the matches first, because removing from the collection while Where is
            // still enumerating it would throw.
            foreach (var dictionary in dictionaries.Where(d => d is LightThemeResourceDictionary || d is DarkThemeResourceDictionary).ToList())
                dictionaries.Remove(dictionary);
            // Any value other than DarkTheme gets the light dictionary, so after the call exactly
            // one dictionary of these two types is merged.
            dictionaries.Add(theme == ApplicationCommands.DarkTheme ? (ResourceDictionary)new DarkThemeResourceDictionary() : new LightThemeResourceDictionary());
        }
    }

    // The settings page's texts.
    public static class Localization
    {
        public static class Resources
        {
            public const string AlertPasswordTitle = "Demo mode";
            public const string AlertPasswordMessage = "Enter the demo password.";
            public const string AlertPasswordPlaceholder = "Password";
            public const string AlertConfirmTitle = "Demo mode";
            public const string AlertConfirmMessage = "Turn on demo mode?";
            public const string OkValue = "OK";
            public const string CancelValue = "Cancel";
            public const string AlertPasswordError = "The password is not correct.";
            public const string AlertErrorTitle = "Error";
        }
    }
}
