using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CommunityToolkit.Mvvm.Input;
using Plugin.InAppBilling;
using Plugin.StoreReview;
using pridelix.Dialogs.Login;
using pridelix.Interfaces.Essentials;
using pridelix.IoC;
using pridelix.ViewModels.Common;
using pridelix.ViewModels.Dashboard;
using pridelix.ViewModels.Dialogs;
using pridelix.Views.Common.UserSettings.ContactUsPages;
using pridelix.Views.Common.UserSettings.Login;
using pridelix.Views.Dialogs;
using pridelix.Views.Pages.Common;
using Prism.Navigation;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace pridelix.Tests
{
    // Settings, subscription (buy, restore, login, logout, sync), login and sync dialogs, contact page, the account dialogs.
    public class AccountTests
    {
        const string UserEmail = "reader@pridelix.example";
        const string UserPassword = "Ballot2024!";
        const string MonthlyId = "com.pridelix.monthly";

        static UserDialogsImpl Dialogs => (UserDialogsImpl)UserDialogs.Instance;

        /// <summary>
        /// This cast works the same way, giving access to Reset, the purchase-result queue and
        /// PurchaseRequests.
        /// </summary>
        static InAppBillingImplementation Billing => (InAppBillingImplementation)CrossInAppBilling.Current;

        // A fresh start: the recorders of the process-wide stand-ins are emptied and the product ids set.
        static AppHost Start(Action<string> prepareData = null)
        {
            Environment.SetEnvironmentVariable("monthlySubscriptionId", MonthlyId);
            Environment.SetEnvironmentVariable("yearlySubscriptionId", "com.pridelix.yearly");
            Billing.Reset();
            Dialogs.Alerts.Clear();
            Dialogs.ConfirmAnswers.Clear();
            Dialogs.PromptAnswers.Clear();
            Dialogs.Prompts.Clear();
            Dialogs.Confirms.Clear();
            // Wait() blocks until every popup is gone, so a popup left over from an earlier test
            // cannot be mistaken for this test's PopupStack.Last().
            PopupNavigation.Instance.PopAllAsync().Wait();
            // prepareData receives a directory path; the restart test writes preferences.json into
            // that path's sibling appdata folder, which is where the first start's host.AppDataDir
            // file was read from.
            return AppHost.Start(prepareData);
        }

        /// <summary>
        /// The first wait makes sure the dashboard's NavigationPage is up before navigating. The
        /// route must then report Success, and the helper waits until the shown view model has type
        /// T before returning it. The route text doubles as the label of that wait.
        /// </summary>
        static async Task<T> OpenAsync<T>(AppHost host, string route, INavigationParameters parameters = null)
        {
            await host.UntilAsync(() => host.MainPage is NavigationPage, "the dashboard");
            Assert.True((await host.Navigation.NavigateAsync(route, parameters)).Success);
            await host.UntilAsync(() => host.ShownViewModel is T, route);
            return (T)host.ShownViewModel;
        }

        [Fact]
        public async Task Settings_ThemeFontAndCrosswordChoices_AreAppliedAndKeptAcrossARestart()
        {
            string preferences;
            using (var host = Start())
            {
                var settings = await OpenAsync<SettingsViewModel>(host, NavigationRoutes.SettingsPage);
                // The choices are passed as the strings the buttons send. Theme "1" is the one
                // whose background resource the next assert checks.
                settings.ChooseThemeCommand.Execute("1");
                settings.ChooseFontSizeCommand.Execute("2");
                settings.ChooseAutocheckCommand.Execute("1");
                settings.ChooseClockCommand.Execute("1");

                Assert.Equal(Color.FromHex("#1C1C1E"), host.App.Resources["OffWhiteApplicationBackgroundColor"]);
                // The file is read inside the using block, while the first host is still alive,
                // and carried over to the second start.
                preferences = File.ReadAllText(Path.Combine(host.AppDataDir, "preferences.json"));
            }

            // The next start reads the same storage.
            using (var host = Start(data => File.WriteAllText(Path.Combine(data, "..", "appdata", "preferences.json"), preferences)))
            {
                // The theme is already applied at start, before any page is opened, so it comes
                // from the stored preferences.
                Assert.Equal(Color.FromHex("#1C1C1E"), host.App.Resources["OffWhiteApplicationBackgroundColor"]);
                var settings = await OpenAsync<SettingsViewModel>(host, NavigationRoutes.SettingsPage);
                Assert.Equal(1, settings.SelectedTheme);
                // Font size "2" shows as the large size, and only that flag is set.
                Assert.True(settings.IsLargeSelected);
                Assert.False(settings.IsSmallSelected);
                Assert.Equal(1, settings.AutocheckCrossword);
                Assert.Equal(1, settings.ShowClock);
                var storage = host.Resolve<ISecureStorageService>();
                // Autocheck and clock choices of 1 are also kept in secure storage as true flags.
                Assert.True(storage.CrosswordAutocheck);
                Assert.True(storage.ShowCrosswordClock);
            }
        }

        [Fact]
        public async Task Settings_TrialRunsFromTheInstallationDate_AndTheNoticeCanBeMarkedSeen()
        {
            using var host = Start();
            // Waiting for the banner means the dashboard has worked out the trial state from the
            // installation date before the settings page reads it.
            await host.UntilAsync(() => host.ShownViewModel is DashboardViewModel dashboard && dashboard.ShowTrialBanner, "the dashboard's trial state");
            var settings = await OpenAsync<SettingsViewModel>(host, NavigationRoutes.SettingsPage);
            Assert.False(settings.IsFreeTrialExpired);
            Assert.False(settings.ShowTrialExpired);

            var storage = host.Resolve<ISecureStorageService>();
            // The stored date is deleted and a new one saved 11 days back in the round-trip "o"
            // format. OnAppearing is called by hand so the page reads the date again; the wait
            // then shows that 11 days is past the trial.
            storage.DeleteInstallationDate();
            storage.SaveInstallationDate(DateTime.UtcNow.AddDays(-11).ToString("o", CultureInfo.InvariantCulture));
            settings.OnAppearing();
            await host.UntilAsync(() => settings.IsFreeTrialExpired && settings.ShowTrialExpired, "trial expired");

            settings.SaveExpirationTrialCommand.Execute(null);
            Assert.False(settings.ShowTrialExpired);
            // Marking the notice seen stores a date under this key, so the read no longer falls
            // back to its DateTime.MinValue default.
            Assert.NotEqual(DateTime.MinValue, Preferences.Get(Helpers.Constants.KEY_SHOW_EXPIRED_TRIAL_BANNER, DateTime.MinValue));
        }

        [Fact]
        public async Task Settings_DemoMode_RefusesAWrongPassword_AndACancelledPromptDoesNothing()
        {
            using var host = Start();
            var settings = await OpenAsync<SettingsViewModel>(host, NavigationRoutes.SettingsPage);

            // The answer must be queued before the command opens the prompt: confirmed, with a
            // password the demo mode refuses.
            Dialogs.PromptAnswers.Enqueue(new PromptResult(true, "0000"));
            settings.DemoModeCommand.Execute(null);
            await host.UntilAsync(() => Dialogs.Alerts.Any(), "error alert");
            Assert.Equal(Localization.Resources.AlertPasswordError, Dialogs.Alerts.Single().Message);
            Assert.False(settings.IsDemoModeActive);

            // No answer is queued this time; the test expects a second prompt to be recorded and
            // then nothing else, with no new alert, no confirm and demo mode still off.
            settings.DemoModeCommand.Execute(null);
            await host.UntilAsync(() => Dialogs.Prompts.Count == 2, "second prompt");
            Assert.Single(Dialogs.Alerts);
            Assert.Empty(Dialogs.Confirms);
            Assert.False(settings.IsDemoModeActive);
        }

        [Fact]
        public async Task Login_ChecksTheCredentialsWithTheSite_AndRecordsTheUser()
        {
            using var host = Start();
            var subscription = await OpenAsync<SubscriptionPageViewModel>(host, NavigationRoutes.SubscriptionPage);
            Assert.False(subscription.ShowLogoutButton);
            // The task is discarded, not awaited: the test does not wait for the command to finish
            // and drives the login dialog while it is open.
            _ = subscription.LoginCommand.ExecuteAsync(null);
            await host.UntilAsync(() => host.ShownPage is LoginDialog, "login dialog");
            var login = (LoginDialogViewModel)host.ShownViewModel;
            var storage = host.Resolve<ISecureStorageService>();

            // An empty field is refused by the site as a wrong password is.
            login.LoginAsyncCommand.Execute(null);
            // The first attempt runs with both fields empty and must already produce an alert.
            await host.UntilAsync(() => Dialogs.Alerts.Any(), "empty field refused");
            login.Email = UserEmail;
            login.Password = "wrong";
            login.LoginAsyncCommand.Execute(null);
            await host.UntilAsync(() => Dialogs.Alerts.Count == 2, "failure message");
            // Both the empty attempt and the wrong password get the same message from the site,
            // and neither logs the user in.
            Assert.All(Dialogs.Alerts, alert => Assert.Equal("Invalid email or password.", alert.Message));
            Assert.False(storage.IsLoggedIn);
            // A failed login leaves the dialog open, so the next attempt reuses the same view
            // model.
            Assert.IsType<LoginDialog>(host.ShownPage);

            login.Password = UserPassword;
            login.LoginAsyncCommand.Execute(null);
            // A successful login leaves the dialog for the dashboard; only then is IsLoggedIn
            // expected to be true.
            await host.UntilAsync(() => host.ShownPage is Views.Pages.Dashboard.DashboardPage, "dashboard");
            Assert.True(storage.IsLoggedIn);

            subscription = await OpenAsync<SubscriptionPageViewModel>(host, NavigationRoutes.SubscriptionPage);
            // The page is opened again because the earlier instance was left behind; the new one
            // shows the stored email and the logout button.
            await host.UntilAsync(() => subscription.LoggedMessage == UserEmail && subscription.ShowLogoutButton, "logged-in user shown");

            // Each login shows a new dashboard; the start still counts as one visit.
            _ = subscription.LoginCommand.ExecuteAsync(null);
            await host.UntilAsync(() => host.ShownPage is LoginDialog, "login dialog again");
            login = (LoginDialogViewModel)host.ShownViewModel;
            (login.Email, login.Password) = (UserEmail, UserPassword);
            login.LoginAsyncCommand.Execute(null);
            await host.UntilAsync(() => host.ShownPage is Views.Pages.Dashboard.DashboardPage, "dashboard again");
            Assert.Equal(1, storage.TotalOfVisits);
        }

        [Fact]
        public async Task Purchase_UnpaidIsRefused_APurchaseTheStoreReportsIsSyncedAndRecorded()
        {
            using var host = Start();
            var storage = host.Resolve<ISecureStorageService>();
            var subscription = await OpenAsync<SubscriptionPageViewModel>(host, NavigationRoutes.SubscriptionPage);

            // The store answers unpaid: the failure popup shows and nothing is recorded.
            Dialogs.ConfirmAnswers.Enqueue(true);
            // Only the confirmation answer is queued and no purchase result, so the store answers
            // unpaid. PurchaseRequests still records the product id that was asked for.
            await subscription.MonthlySubcriptionCommand.ExecuteAsync(null);
            Assert.IsType<FailedPopup>(PopupNavigation.Instance.PopupStack.Last());
            Assert.Equal(new[] { MonthlyId }, Billing.PurchaseRequests);
            Assert.False(storage.HasValidSubscription);

            // Logged in, with a purchase the store reports: synced with the site and recorded.
            storage.Username = UserEmail;
            // The credentials go straight into storage instead of through the login dialog, so the
            // purchase can be synced with the site.
            storage.Password = UserPassword;
            storage.IsLoggedIn = true;
            Billing.EnqueuePurchaseResult(new InAppBillingPurchase { Id = "T-1001", ProductId = MonthlyId, State = PurchaseState.Purchased, TransactionDateUtc = DateTime.UtcNow });
            Dialogs.ConfirmAnswers.Enqueue(true);
            await subscription.MonthlySubcriptionCommand.ExecuteAsync(null);

            Assert.True(storage.HasValidSubscription);
            await host.UntilAsync(() => subscription.IsSubscriptionValid && subscription.LoggedMessage == UserEmail, "subscription shown valid");
            // The success alert carries the Subscribed_Date string resource.
            Assert.Contains(Dialogs.Alerts, a => a.Message == Resources.Strings.Subscribed_Date);
        }

        [Fact]
        public async Task Restore_WithNothingBought_ShowsTheFailurePopup_AndLogoutClearsTheLogin()
        {
            using var host = Start();
            var storage = host.Resolve<ISecureStorageService>();
            storage.Username = UserEmail;
            storage.Password = UserPassword;
            storage.IsLoggedIn = true;
            var subscription = await OpenAsync<SubscriptionPageViewModel>(host, NavigationRoutes.SubscriptionPage);

            // No purchase is queued, so restoring finds nothing: the failure popup shows and no
            // subscription is recorded.
            await subscription.RestoreSubcriptionCommand.ExecuteAsync(null);
            Assert.IsType<FailedPopup>(PopupNavigation.Instance.PopupStack.Last());
            Assert.False(storage.HasValidSubscription);

            // Not confirmed: still logged in; confirmed: logged out.
            await subscription.LogoutCommand.ExecuteAsync(null);
            // No confirm answer was queued for the first logout, and the test expects that to
            // count as declined.
            Assert.True(storage.IsLoggedIn);
            Dialogs.ConfirmAnswers.Enqueue(true);
            await subscription.LogoutCommand.ExecuteAsync(null);
            Assert.False(storage.IsLoggedIn);
            await host.UntilAsync(() => !subscription.ShowLogoutButton, "logged out");
        }

        [Fact]
        public async Task SyncWithWeb_SendsTheCredentials_ShowsTheSitesMessage_AndClosesOnSuccess()
        {
            using var host = Start();
            await OpenAsync<SubscriptionPageViewModel>(host, NavigationRoutes.SubscriptionPage);
            // The subscription page is opened first so the sync dialog sits on top of it, and
            // closing the dialog on success lands back there. The transaction id is passed as a
            // navigation parameter.
            var sync = await OpenAsync<SyncWithWebDialogViewModel>(host, NavigationRoutes.SyncWithWebDialog,
                new NavigationParameters { { SyncWithWebDialogViewModel.TransactionIdParam, "T-2002" } });

            sync.Email = UserEmail;
            // Password is still empty here; the site refuses it with the same message as the wrong
            // password that follows.
            await sync.SyncWithWebCommand.ExecuteAsync(null);
            sync.Password = "wrong";
            await sync.SyncWithWebCommand.ExecuteAsync(null);
            Assert.Equal(new[] { "Invalid email or password.", "Invalid email or password." }, Dialogs.Alerts.Select(alert => alert.Message));
            // After each refusal the dialog stays open.
            Assert.IsType<SyncWithWebDialog>(host.ShownPage);

            sync.Password = UserPassword;
            await sync.SyncWithWebCommand.ExecuteAsync(null);
            Assert.Equal("Your subscription is now linked to your web account.", Dialogs.Alerts.Last().Message);
            // On success the dialog closes, back to the subscription page underneath.
            Assert.IsType<SubscriptionPage>(host.ShownPage);
        }

        [Fact]
        public async Task Contact_SendsTheMessageThroughSendGrid_ToTheOutbox()
        {
            // The mail key and the contact address are set before Start, so the app started next
            // sees them.
            Environment.SetEnvironmentVariable("sendGridSecretKey", "SG.test-key");
            Environment.SetEnvironmentVariable("contactEmail", "contact@pridelix.example");
            using var host = Start();
            var contact = await OpenAsync<ContactPageViewModel>(host, NavigationRoutes.ContactPage);
            contact.Name = "Ada Reader";
            contact.Email = "ada@example.org";
            contact.Subject = "Poll question";
            contact.Message = "Where do the numbers come from?";

            contact.SendEmailCommand.Execute(null);
            // Sending gets a longer wait limit, 20000, than the other waits.
            await host.UntilAsync(() => Dialogs.Alerts.Any(), "sent alert", 20000);

            // Single() also checks that exactly one message file was written to the outbox.
            var mail = File.ReadAllText(Directory.GetFiles(Path.Combine(host.DataDir, "outbox")).Single());
            Assert.Contains("contact@pridelix.example", mail);
            Assert.Contains("ada@example.org", mail);
            Assert.Contains("Poll question", mail);
            Assert.Contains("Where do the numbers come from?", mail);
            Assert.Equal("Thank you, your message was sent.", Dialogs.Alerts.Single().Message);
            await host.UntilAsync(() => !(host.ShownPage is ContactPage), "page closed");
        }

        [Fact]
        public async Task Contact_WithAnEmptyField_SendsNothing_AndSaysWhatIsMissing()
        {
            using var host = Start();
            var contact = await OpenAsync<ContactPageViewModel>(host, NavigationRoutes.ContactPage);
            contact.Name = "Ada Reader";
            contact.Email = "ada@example.org";
            // Subject is the only field left empty, and the alert names only that field.
            contact.Message = "Hello";

            contact.SendEmailCommand.Execute(null);
            await host.UntilAsync(() => Dialogs.Alerts.Any(), "missing-field alert");

            Assert.Equal("Please fill in: Subject.", Dialogs.Alerts.Single().Message);
            // Nothing was sent, so the outbox folder was never created.
            Assert.False(Directory.Exists(Path.Combine(host.DataDir, "outbox")));
            Assert.IsType<ContactPage>(host.ShownPage);
        }

        [Fact]
        public async Task Dialogs_NoSubscriptionRateUpdateAndMoreInfo_OpenWhatTheirButtonsSay()
        {
            using var host = Start();

            var noSubscription = await OpenAsync<NoSubscriptionDialogViewModel>(host, NavigationRoutes.NoSubscriptionDialog);
            // Subscribe leads to the subscription page, while the login button opens the sync
            // dialog rather than the login dialog.
            await noSubscription.SubscribeCommand.ExecuteAsync(null);
            Assert.IsType<SubscriptionPage>(host.ShownPage);
            noSubscription = await OpenAsync<NoSubscriptionDialogViewModel>(host, NavigationRoutes.NoSubscriptionDialog);
            await noSubscription.LoginCommand.ExecuteAsync(null);
            Assert.IsType<SyncWithWebDialog>(host.ShownPage);

            // The count is taken first because the store-review recorder is shared by the whole
            // process; the assert below checks for exactly one new request.
            var reviews = ((StoreReviewImplementation)CrossStoreReview.Current).ReviewRequests.Count;
            var rate = await OpenAsync<RateAppDialogViewModel>(host, NavigationRoutes.RateAppDialog);
            await rate.ShowRateDialogCommand.ExecuteAsync(null);
            Assert.Equal(reviews + 1, ((StoreReviewImplementation)CrossStoreReview.Current).ReviewRequests.Count);
            // Rating also closes the dialog, back to the page that was shown before it.
            Assert.IsType<SyncWithWebDialog>(host.ShownPage);
            rate = await OpenAsync<RateAppDialogViewModel>(host, NavigationRoutes.RateAppDialog);
            await rate.NavigateToContactPageCommand.ExecuteAsync(null);
            Assert.IsType<ContactPage>(host.ShownPage);

            var update = await OpenAsync<UpdateAppViewModel>(host, NavigationRoutes.UpdateAppDialog);
            update.UpdateAppCommand.Execute(null);
            // Updating opens a browser link that contains the app's package id.
            await host.UntilAsync(() => Browser.Opened.LastOrDefault()?.Contains("com.evtara.pridelix") == true, "store link");
            update.CloseDialogCommand.Execute(null);
            await host.UntilAsync(() => host.ShownPage is ContactPage, "update closed");

            var moreInfo = await OpenAsync<MoreInfoDialogViewModel>(host, NavigationRoutes.MoreInfoDialog);
            await moreInfo.CloseDialogCommand.ExecuteAsync(null);
            Assert.IsType<ContactPage>(host.ShownPage);

            // The subscription dialog: its own "more info", then closed.
            var subscriptionDialog = await OpenAsync<SubscriptionViewModel>(host, NavigationRoutes.SubscriptionDialog);
            await subscriptionDialog.ShowMoreInfoCommand.ExecuteAsync(null);
            // More info opens over the subscription dialog. It is closed first, then the
            // subscription dialog itself, which returns to the contact page.
            Assert.IsType<MoreInfoDialogViewModel>(host.ShownViewModel);
            await ((MoreInfoDialogViewModel)host.ShownViewModel).CloseDialogCommand.ExecuteAsync(null);
            subscriptionDialog.CloseDialogCommand.Execute(null);
            await host.UntilAsync(() => host.ShownPage is ContactPage, "subscription dialog closed");
        }

        [Fact]
        public async Task WelcomeDialog_OpensTheSettingsInItsPlace_OrClosesBackToWhereItWasShown()
        {
            using var host = Start();
            var welcome = await OpenAsync<WelcomeViewModel>(host, NavigationRoutes.WelcomeDialog);
            welcome.GoToSettingsPageCommand.Execute(null);
            await host.UntilAsync(() => host.ShownPage is SettingsPage, "settings");
            // Going to settings replaces the welcome dialog, so it no longer appears in the
            // navigation stack.
            Assert.DoesNotContain(((NavigationPage)host.MainPage).Pages, page => page is global::pridelix.Dialogs.Welcome.WelcomeDialog);

            welcome = await OpenAsync<WelcomeViewModel>(host, NavigationRoutes.WelcomeDialog);
            welcome.GoBackCommand.Execute(null);
            // Going back closes the dialog to the page it was opened from, here the settings page.
            await host.UntilAsync(() => host.ShownPage is SettingsPage, "welcome closed");
        }
    }
}
