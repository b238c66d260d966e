/*
 * Launches the app through AppHost and checks what a user meets at start: a dashboard with seven
 * tabs whose content loads, trial and subscription locking driven by the installation date in
 * secure storage, the welcome and rate prompts across restarts, analytics screen reports, and push
 * registration. Each test starts its own host in a using block, so it is disposed when the test
 * ends. Waits go through UntilAsync, which takes a condition and a label naming what is awaited.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Foundation;
using pridelix.Dialogs.RateApp;
using pridelix.Dialogs.Welcome;
using pridelix.Interfaces.Essentials;
using pridelix.IoC;
using pridelix.ViewModels.Dashboard;
using pridelix.Views.Pages.Dashboard;
using UIKit;
using UserNotifications;
using Xunit;
using Analytics = Firebase.Analytics.Analytics;

namespace pridelix.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task Launch_ShowsTheDashboardWithItsTabs()
        {
            using var host = AppHost.Start();

            Assert.IsAssignableFrom<Xamarin.Forms.NavigationPage>(host.MainPage);
            var page = Assert.IsType<DashboardPage>(host.ShownPage);
            var dashboard = Assert.IsType<DashboardViewModel>(page.BindingContext);
            Assert.All(dashboard.TabViewModels, Assert.NotNull);
            // Seven distinct instances, so no view model is shared between tabs.
            Assert.Equal(7, dashboard.TabViewModels.Distinct().Count());
            Assert.Equal(Xamarin.Forms.Color.FromHex("#F7F7F7"), host.App.Resources["OffWhiteApplicationBackgroundColor"]);

            // Each tab shows its view model, and each tab's content loads from the server as the dashboard appears.
            var tabs = dashboard.MainTabview.Items.Select(i => i.Content.BindingContext).ToList();
            // Sequence equality, so the tab order must match the order of TabViewModels.
            Assert.Equal(dashboard.TabViewModels, tabs);
            await host.UntilAsync(() => dashboard.HomeViewModel.HomeItems.Count > 0, "home items");
            await host.UntilAsync(() => dashboard.LatestNewsViewModel.LatestNewsGruoped.Count > 0, "latest news");
            await host.UntilAsync(() => dashboard.PopularViewModel.PopularListGruoped.Count > 0, "popular");
            await host.UntilAsync(() => dashboard.PollsViewModel.Polls.Count > 0, "polls");
            await host.UntilAsync(() => dashboard.VideosViewModel.Videos.Count > 0, "videos");
            await host.UntilAsync(() => dashboard.ElectionsViewModel.Elections.Count > 0, "elections");
            await host.UntilAsync(() => dashboard.CrosswordsViewModel.Crosswords.Count > 0, "crosswords");

            // A new install is in its free trial: the dashboard is unlocked and counts the days left.
            await host.UntilAsync(() => dashboard.IsSubscriptionValid && dashboard.ShowTrialBanner, "trial state");
            // A fresh install reports 10 days left.
            Assert.Equal("10", dashboard.PendingFreeTrialDays);
            Assert.Equal("Free trial: 10 days left", dashboard.TrialBannerText);
        }

        [Fact]
        public async Task TrialOver_WithoutSubscription_LocksTheDashboard()
        {
            using var host = AppHost.Start();
            var dashboard = (DashboardViewModel)host.ShownViewModel;
            await host.UntilAsync(() => dashboard.ShowTrialBanner, "trial state");

            var storage = host.Resolve<ISecureStorageService>();
            storage.DeleteInstallationDate();
            // Eleven days back is one more than the 10-day trial seen at launch, so the trial
            // counts as over. The "o" round-trip format with the invariant culture keeps the
            // stored date independent of the machine's locale.
            storage.SaveInstallationDate(DateTime.UtcNow.AddDays(-11).ToString("o", CultureInfo.InvariantCulture));
            // The refresh is called after each storage change, and the assertions wait for its
            // outcome.
            dashboard.RefreshValidateSubcriptionAction();

            await host.UntilAsync(() => !dashboard.IsSubscriptionValid, "trial expired");
            Assert.True(dashboard.ShowTrialBanner);
            Assert.Equal("Your free trial has expired", dashboard.TrialBannerText);
            // Half opacity marks the dashboard items as locked while the trial banner stays
            // visible.
            Assert.Equal(0.5, dashboard.ItemOpacity);

            // A paid subscription unlocks it again, without the trial banner.
            storage.HasValidSubscription = true;
            dashboard.RefreshValidateSubcriptionAction();
            await host.UntilAsync(() => dashboard.IsSubscriptionValid, "subscription valid");
            Assert.False(dashboard.ShowTrialBanner);
        }

        [Fact]
        public async Task StartPrompts_WelcomeOnTheFirstStartOnly_RateDialogAtTheFifthVisit()
        {
            // Holds the preferences.json text from one start so the next start can begin from it.
            string preferences;
            using (var host = AppHost.Start(firstStart: true))
            {
                var storage = host.Resolve<ISecureStorageService>();
                await host.UntilAsync(() => host.ShownPage is WelcomeDialog && storage.InstallationDate != null, "welcome on the first start");
                // Read inside the using block, before the host is disposed.
                preferences = File.ReadAllText(Path.Combine(host.AppDataDir, "preferences.json"));
            }

            // Each later start reads the storage the one before left: no welcome; the fifth visit offers the rate dialog.
            for (var visit = 2; visit <= 5; visit++)
            {
                // A per-iteration copy, so the callback keeps this visit's text after preferences
                // is reassigned below.
                var kept = preferences;
                // The callback gets a directory path and writes the kept text to preferences.json
                // in the appdata folder beside it.
                using var host = AppHost.Start(data => File.WriteAllText(Path.Combine(data, "..", "appdata", "preferences.json"), kept));
                var storage = host.Resolve<ISecureStorageService>();
                // The first start counted visit 1, so the loop index matches the expected count:
                // 2, 3, 4, then 5.
                await host.UntilAsync(() => storage.TotalOfVisits == visit, $"visit {visit} counted");
                // Visits 2 to 4 stay on the dashboard. Only visit 5 leads to the rate dialog.
                if (visit < 5)
                    Assert.IsType<DashboardPage>(host.ShownPage);
                else
                    await host.UntilAsync(() => host.ShownPage is RateAppDialog, "rate dialog");
                preferences = File.ReadAllText(Path.Combine(host.AppDataDir, "preferences.json"));
            }
        }

        [Fact]
        public async Task ShownPages_AreReportedToAnalyticsUnderTheirNames()
        {
            using var host = AppHost.Start();
            // LoggedEvents is static and shared, so only events added after this count are
            // examined. Launch events are left out.
            var before = Analytics.LoggedEvents.Count;

            Assert.True((await host.Navigation.NavigateAsync(NavigationRoutes.SettingsPage)).Success);
            Assert.True((await host.Navigation.NavigateAsync(NavigationRoutes.WebviewPage)).Success);

            var screens = Analytics.LoggedEvents.Skip(before).Where(e => e.Name == "screen_view")
                .Select(e => e.Parameters["screen_name"].ToString()).ToList();
            // Exact order and count: any other screen_view logged by these two navigations would
            // fail the test.
            Assert.Equal(new[] { "SettingsPage", "WebviewPage" }, screens);

            // A view model's event reaches analytics with its action.
            ((ViewModels.Base.BaseViewModel)host.ShownViewModel).LogEvent("Click", "share_button");
            // The logged name is the second argument, and the first argument becomes the "action"
            // parameter.
            var logged = Analytics.LoggedEvents.Last();
            Assert.Equal("share_button", logged.Name);
            Assert.Equal("Click", logged.Parameters["action"].ToString());
        }

        [Fact]
        public void Launch_AsksForNotifications_AndTheDeviceTokenReachesRegisterPush()
        {
            // Static on the shared notification center. The finally block resets it to false for
            // other tests.
            UNUserNotificationCenter.Current.GrantsAuthorization = true;
            try
            {
                // Counted before start, so the assertion sees exactly the one request this launch
                // makes.
                var requests = UNUserNotificationCenter.Current.AuthorizationRequests.Count;
                using var host = AppHost.Start();

                Assert.Equal(requests + 1, UNUserNotificationCenter.Current.AuthorizationRequests.Count);
                Assert.True(UIApplication.SharedApplication.IsRegisteredForRemoteNotifications);

                // The bytes 0xAB, 0x01, 0xFF become "AB01FF": uppercase, two digits per byte with
                // the leading zero of 0x01 kept, and no separators.
                host.Delegate.RegisteredForRemoteNotifications(UIApplication.SharedApplication, NSData.FromArray(new byte[] { 0xAB, 0x01, 0xFF }));
                Assert.Equal("AB01FF", host.Delegate.PushDeviceToken);
            }
            finally
            {
                UNUserNotificationCenter.Current.GrantsAuthorization = false;
            }
        }
    }
}
