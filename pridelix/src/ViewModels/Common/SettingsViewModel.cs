/*
 * Backs the settings screen. Font-size flags, the theme and the crossword-autocheck choice are
 * written through to secure storage. A password-gated demo mode and the free-trial expiry notice
 * are driven by the subscription service inherited from SubscriptionPageViewModel. OnAppearing
 * seeds the trial flags, and the demo command sets _showDemoDialog and IsDemoModeActive. Hiding
 * the demo view then copies _showDemoDialog into both the demo and trial-expired flags. Commands
 * are Xamarin.Forms Command objects built on each property read.
 */
using System.Text.Json;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Prism;
using pridelix.Enums;
using pridelix.Interfaces.Essentials;
using pridelix.Models.Common;
using pridelix.ViewModels.Base;
using Prism.Navigation;
using System;
using pridelix.Views;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace pridelix.ViewModels.Common
{
    public partial class SettingsViewModel : SubscriptionPageViewModel
    {
        #region Parameters
        private readonly ISecureStorageService SecureStorageService;

        private readonly ICommand _checkedChangeCommand;
        private readonly ICommand _themeChangeCommand;
        private readonly ICommand _demoModeCommand;
        private readonly ICommand _hideDemoViewCommand;
        private readonly ICommand _saveExpirationTrialCommand;

        private bool _isSmallSelected;
        private bool _isMediumSelected;
        private bool _isLargeSelected;
        private bool _isExtraLargeSelected;
        private bool _showDemoDialog;

        /// <summary>
        /// Each [ObservableProperty] field below gets a generated public property that raises
        /// change notification, and the code assigns through those properties rather than the
        /// fields.
        /// </summary>
        [ObservableProperty]
        bool _isDemoModeActive;

        [ObservableProperty]
        int _selectedItem;
        [ObservableProperty]
        int _selectedTheme;

        [ObservableProperty]
        bool _isFreeTrialExpired;

        /// <summary>
        /// Kept as an int because only the value 1 counts as on when it is saved.
        /// </summary>
        [ObservableProperty]
        int _autocheckCrossword;

        [ObservableProperty]
        int _showClock;

        [ObservableProperty]
        bool _showTrialExpired;
        #endregion

        #region Methods
        public override async void OnAppearing()
        {
            base.OnAppearing();

            // The same expiry result both marks the trial expired and shows the expired notice. As
            // async void, OnAppearing returns before the check completes, and the flags change
            // only after it does.
            var statusExpirated = await SubscriptionService.ValidateExpiredTrial();

            IsFreeTrialExpired = statusExpirated;
            ShowTrialExpired = statusExpirated;
        }
        #endregion

        #region Properties
        // EventPublisher Methods
        public ICommand CheckedChangeCommand
        {
            // Each read builds a new Command bound to the handler, so every binding gets its own
            // instance rather than a shared one.
            get
            {
                return new Command(InvokeCheckedChangeCommand);
            }
        }

        public ICommand ThemeChangeCommand
        {
            get
            {
                return new Command(InvokeThemeChangeCommand);
            }
        }

        public ICommand DemoModeCommand
        {
            get
            {
                return new Command(InvokeDemoModeCommand);
            }
        }

        public ICommand HideDemoViewCommand
        {
            get
            {
                return new Command(InvokeHideDemoViewCommand);
            }
        }

        public ICommand SaveExpirationTrialCommand
        {
            get
            {
                return new Command(InvokeSaveExpirationTrialCommand);
            }
        }

        public bool IsSmallSelected
        {
            get => _isSmallSelected;
            // Only a true value writes storage, so clearing this flag when another size is picked
            // leaves the stored size to that other setter.
            set
            {
                _isSmallSelected = value;
                if (value) SecureStorageService.FontSizeType = SmallFontSize;
            }
        }

        public bool IsMediumSelected
        {
            get => _isMediumSelected;
            set
            {
                _isMediumSelected = value;
                if (value) SecureStorageService.FontSizeType = MediumFontSize;
            }
        }

        public bool IsLargeSelected
        {
            get => _isLargeSelected;
            set
            {
                _isLargeSelected = value;
                if (value) SecureStorageService.FontSizeType = LargeFontSize;
            }
        }

        public bool IsExtraLargeSelected
        {
            get => _isExtraLargeSelected;
            set
            {
                _isExtraLargeSelected = value;
                if (value) SecureStorageService.FontSizeType = ExtraLargeFontSize;
            }
        }

        /// <summary>
        /// Write-only. Setting any value also runs the hide logic, which copies that value into the
        /// demo and trial flags.
        /// </summary>
        public bool ShowDemoDialog
        {
            set
            {
                _showDemoDialog = value;
                this.InvokeHideDemoViewCommand();
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Maps the int to a bool: 1 stores true, while 0 or any other value stores false.
        /// </summary>
        private void InvokeCheckedChangeCommand()
        {
            // The crossword page starts with the stored choice.
            SecureStorageService.CrosswordAutocheck = AutocheckCrossword == 1;
        }

        /// <summary>
        /// Stores the selected theme index first, then applies it to the running app through
        /// ApplyTheme.
        /// </summary>
        private void InvokeThemeChangeCommand()
        {
            SecureStorageService.AppTheme = SelectedTheme;

            ApplyTheme(SelectedTheme);
        }

        /// <summary>
        /// Prompts for a password, asks for confirmation when it matches, and only then turns demo
        /// mode on and sets _showDemoDialog for the later hide step.
        /// </summary>
        private async void InvokeDemoModeCommand()
        {
            var inputConfig = new PromptConfig();
            inputConfig.IsCancellable = true;
            inputConfig.Title = Localization.Resources.AlertPasswordTitle;
            inputConfig.Message = Localization.Resources.AlertPasswordMessage;
            inputConfig.SetPlaceholder(Localization.Resources.AlertPasswordPlaceholder);
            inputConfig.InputType = Acr.UserDialogs.InputType.Text;

            var response = await UserDialogs.Instance.PromptAsync(inputConfig);

            // A cancelled or null response ends here with no change, so only an Ok response with
            // text goes on.
            if (response.Value != null)
            {
                if (response.Ok)
                {
                    // String.Compare without options is culture-sensitive and case-sensitive, and
                    // a result of 0 means the entry matches the fixed demo password.
                    if ((String.Compare(response.Value, "DEMO_PASSWORD_PLACEHOLDER") == 0))
                    {
                        var confirmConfig = new ConfirmConfig();
                        confirmConfig.Title = Localization.Resources.AlertConfirmTitle;
                        confirmConfig.Message = Localization.Resources.AlertConfirmMessage;
                        confirmConfig.OkText = Localization.Resources.OkValue;
                        confirmConfig.CancelText = Localization.Resources.CancelValue;

                        var result = await UserDialogs.Instance.ConfirmAsync(confirmConfig);

                        // Declining the confirmation leaves both demo mode and _showDemoDialog as
                        // they were.
                        if (result)
                        {
                            _showDemoDialog = true;

                            IsDemoModeActive = result;
                        }
                    }
                    else
                    {
                        // A wrong entry turns demo mode off before the error alert is shown.
                        IsDemoModeActive = false;

                        await UserDialogs.Instance.AlertAsync(Localization.Resources.AlertPasswordError, Localization.Resources.AlertErrorTitle, Localization.Resources.OkValue);
                    }
                }
            }
        }

        private void InvokeHideDemoViewCommand()
        {
            // Chained assignment: IsFreeTrialExpired takes _showDemoDialog first, and
            // IsDemoModeActive takes the same value. For example, after a confirmed demo password
            // both become true and the expiry notice is hidden.
            IsDemoModeActive = IsFreeTrialExpired = _showDemoDialog;

            ShowTrialExpired = false;
        }

        private void InvokeSaveExpirationTrialCommand()
        {
            // Marks the trial expired and hides the notice in the view model, then asks
            // SubscriptionService to record the expired status.
            this.IsFreeTrialExpired = true;
            this.ShowTrialExpired = false;

            SubscriptionService.SetExpirationStatus();
        }
        #endregion
    }
}
