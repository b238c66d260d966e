/*
 * Drives the app's content tabs end to end. Each test starts its own AppHost (the app booted
 * against a local server over a fresh copy of the data), waits with UntilAsync until the view
 * models have loaded, then runs their commands and checks the resulting lists, the page shown and
 * the side effects recorded by Browser, Launcher, Share, Clipboard, Crashlytics and the page
 * dialog service. Grouped lists are flattened by Rows into strings, so a whole tab compares as one
 * array. Failure cases delete or rewrite files in the data copy, either through Start's
 * prepareData callback before launch or in DataDir while the server runs, and then check that the
 * lists are kept or stay null, an alert is shown and the dashboard is still the page shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Firebase.Crashlytics;
using pridelix.Helpers.CustomExceptions;
using pridelix.Models.Common;
using pridelix.Models.Home;
using pridelix.Models.LatestNews;
using pridelix.Models.Popular;
using pridelix.Models.Videos;
using pridelix.ViewModels.Dashboard;
using pridelix.ViewModels.Videos;
using pridelix.ViewModels.Webview;
using pridelix.Views.Pages.Videos;
using pridelix.Views.Pages.Webview;
using pridelix.Views.Templates;
using pridelix.Views.Pages.Dashboard;
using Prism.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace pridelix.Tests
{
    // Home, latest news, popular, videos and their players, the menu, the dashboard's commands, the web view, elections.
    public class ContentTests
    {
        /// <summary>
        /// The cast only holds while the dashboard is the page shown, so tests call this right
        /// after Start, before navigating anywhere.
        /// </summary>
        static DashboardViewModel Dashboard(AppHost host) => (DashboardViewModel)host.ShownViewModel;

        /// <summary>
        /// ToList takes a copy, so a count read before an action can be compared with a later
        /// call's count.
        /// </summary>
        static List<object> Alerts(AppHost host) => ((PageDialogService)host.Resolve<IPageDialogService>()).Alerts.Cast<object>().ToList();

        // Headers (GroupHeaderModel titles) and items (their titles), in list order; a header shows as "# title".
        static List<string> Rows(IEnumerable<object> list) => list.Select(row => row switch
        {
            GroupHeaderModel header => "# " + header.Title,
            HomeItemModel item => item.Title,
            LatestNewModel item => item.Title,
            PopularModel item => item.Title,
            _ => row.ToString(),
        }).ToList();

        /// <summary>
        /// The URL is checked as well as the page type, so the wait is not met by a web view that
        /// shows another link. The &amp;&amp; keeps the cast from running until the page is a
        /// WebviewPage, and UntilAsync treats a failed cast as not yet.
        /// </summary>
        static async Task<WebviewViewModel> ShownWebview(AppHost host, string url)
        {
            await host.UntilAsync(() => host.ShownPage is WebviewPage && ((WebviewViewModel)host.ShownViewModel).URL == url, "web view with " + url);
            // Read again after the wait so callers get the view model of the web view that
            // matched, for instance to check its ArticleTitle.
            return (WebviewViewModel)host.ShownViewModel;
        }

        /// <summary>
        /// Parses the whole file, lets the callback change the tree in place, then writes it back
        /// as compact JSON. Tests call it from Start's prepareData, so the server reads the edited
        /// file from its first request. A parse error throws out of Start.
        /// </summary>
        static void EditJson(string file, Action<JsonNode> edit)
        {
            var node = JsonNode.Parse(File.ReadAllText(file));
            edit(node);
            File.WriteAllText(file, node.ToJsonString());
        }

        [Fact]
        public async Task Home_ShowsTheFeedBySection_RefreshesAndOpensArticles()
        {
            using var host = AppHost.Start();
            var home = Dashboard(host).HomeViewModel;
            // HomeItems stays null until the first fetch has been turned into rows, so non-null
            // means the tab has loaded.
            await host.UntilAsync(() => home.HomeItems != null, "home items");

            // Each section's header comes first, followed by the items of that section.
            Assert.Equal(new[]
            {
                "# Politics", "Senate Map Tightens in the West", "Governors' Race Fundraising Totals Released",
                "# Opinion", "What the Latest Polls Say About Turnout", "Budget Talks Resume on Capitol Hill",
            }, Rows(home.HomeItems));
            // Index 1 is the first item, right after the "# Politics" header at index 0.
            var first = (HomeItemModel)home.HomeItems[1];
            Assert.Equal("Senate Map Tightens in the West", first.TitleFormated);
            // Only the day is compared, so the time of day in the feed's timestamp does not
            // matter.
            Assert.Equal(new DateTime(2024, 5, 20), first.Date.Date);

            // A refresh puts a new list in place, so keeping the old instance lets ReferenceEquals
            // tell the refreshed list from the first one.
            var shown = home.HomeItems;
            var loading = new List<bool>();
            // Records every change of IsLoading. The lock guards the list in case the handler runs
            // on another thread than the assertions.
            home.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(home.IsLoading))
                    lock (loading)
                        loading.Add(home.IsLoading);
            };
            home.RefreshPageCommand.Execute(null);
            // Being idle alone could already hold before the refresh starts, so the wait also
            // needs the new list instance.
            await host.UntilAsync(() => !home.IsLoading && !ReferenceEquals(shown, home.HomeItems), "refreshed");
            // The tab's RefreshView, bound to IsLoading, runs the refresh command too when IsLoading turns true.
            Assert.True(loading.First());
            // The last change recorded must switch loading off again.
            Assert.False(loading.Last());
            // The data is unchanged, so the rows of the new list match the old ones.
            Assert.Equal(Rows(shown), Rows(home.HomeItems));

            // Re-read from the refreshed list, because the earlier item belongs to the list that
            // was replaced.
            first = (HomeItemModel)home.HomeItems[1];
            home.SaveArticleCommand.Execute(first);
            // SaveArticleCommand opens the item's link in the browser, and Browser.Opened records
            // it.
            Assert.Equal(first.Link, Browser.Opened.Last());

            home.GoToArticleDetailsCommand.Execute(first);
            // The details page is a web view of the item's link, with the item's title as
            // ArticleTitle.
            Assert.Equal(first.Title, (await ShownWebview(host, first.Link)).ArticleTitle);

            await host.Navigation.GoBackAsync();
            // GoToCommonLineCommand takes a full address and shows it as it is in the web view.
            home.GoToCommonLineCommand.Execute("https://www.pridelix.example/politics/");
            await ShownWebview(host, "https://www.pridelix.example/politics/");
        }

        [Fact]
        public async Task Home_ItemsOfASectionFollowItsHeader_WhenSectionsInterleave()
        {
            // Puts the served items in the order 0, 2, 1, 3. If the file lists them section by
            // section, the Politics and Opinion items now alternate.
            using var host = AppHost.Start(data => EditJson(Path.Combine(data, "json/mobile/homepage/home.js"), root =>
            {
                var items = root["Rss"]["Item"].AsArray();
                // The copies are taken before Clear. Adding a node that already has a parent
                // throws, so clones are added back rather than the originals.
                var copy = items.Select(item => item.DeepClone()).ToList();
                items.Clear();
                foreach (var index in new[] { 0, 2, 1, 3 })
                    items.Add(copy[index]);
            }));
            var home = Dashboard(host).HomeViewModel;
            await host.UntilAsync(() => home.HomeItems != null, "home items");

            var rows = Rows(home.HomeItems);
            // Exactly two headers: interleaved items do not start a second header for a section
            // already seen, and rows 1 and 2 are still the two Politics items.
            Assert.Equal(new[] { "# Politics", "# Opinion" }, rows.Where(row => row.StartsWith("# ")));
            Assert.Equal("Senate Map Tightens in the West", rows[1]);
            Assert.Equal("Governors' Race Fundraising Totals Released", rows[2]);
            Assert.Equal("# Opinion", rows[3]);
        }

        [Fact]
        public async Task Home_FailingFetch_KeepsTheListAndShowsTheError()
        {
            using var host = AppHost.Start();
            var home = Dashboard(host).HomeViewModel;
            await host.UntilAsync(() => home.HomeItems != null, "home items");
            var shown = home.HomeItems;
            // The count before the refresh is the baseline; the error must add an alert on top of
            // it.
            var alerts = Alerts(host).Count;

            // The running server serves from DataDir, so deleting the file makes this refresh's
            // fetch fail.
            File.Delete(Path.Combine(host.DataDir, "json/mobile/homepage/home.js"));
            home.RefreshPageCommand.Execute(null);

            // Needs both the new alert and loading switched off, so the assertions below see the
            // state after the failure.
            await host.UntilAsync(() => Alerts(host).Count > alerts && !home.IsLoading, "error shown");
            // The same list instance stays in place: a failed refresh neither clears nor replaces
            // it.
            Assert.Same(shown, home.HomeItems);
            // The failure does not navigate away from the dashboard.
            Assert.IsType<DashboardViewModel>(host.ShownViewModel);
        }

        [Fact]
        public async Task LatestNews_ShowsNewsByCategory_RefreshesAndOpens()
        {
            using var host = AppHost.Start();
            var latest = Dashboard(host).LatestNewsViewModel;
            await host.UntilAsync(() => latest.LatestNewsGruoped != null, "latest news");

            // News is grouped by category, with Video as a category of its own.
            Assert.Equal(new[]
            {
                "# Politics", "Early Voting Rules Change in Three States", "Debate Schedule Announced",
                "# Video", "Video: Campaign Trail Recap",
                "# Economy", "Trade Bill Heads to the Floor",
            }, Rows(latest.LatestNewsGruoped));

            latest.RefreshPageCommand.Execute(null);
            await host.UntilAsync(() => !latest.IsLoading, "refreshed");

            // OfType skips the GroupHeaderModel rows, so this is the first news item.
            var item = latest.LatestNewsGruoped.OfType<LatestNewModel>().First();
            latest.SaveArticleCommand.Execute(item);
            Assert.Equal(item.Link, Browser.Opened.Last());
            latest.GoToArticleDetailsCommand.Execute(item);
            Assert.Equal(item.Title, (await ShownWebview(host, item.Link)).ArticleTitle);
        }

        [Fact]
        public async Task Popular_ShowsEachSectionUnderItsHeader_RefreshesAndOpens()
        {
            using var host = AppHost.Start();
            var popular = Dashboard(host).PopularViewModel;
            await host.UntilAsync(() => popular.PopularListGruoped != null && !popular.IsLoading, "popular");

            var rows = Rows(popular.PopularListGruoped);
            // Headers appear as served, in capitals, each above its own posts.
            Assert.Equal(new[]
            {
                "# LAST 24 HOURS", "Senate Map Tightens in the West", "Early Voting Rules Change in Three States",
                "# LAST 7 DAYS", "The Swing Voters Speak", "Inflation and the Ballot",
            }, rows);

            var shown = popular.PopularListGruoped;
            popular.RefreshPageCommand.Execute(null);
            await host.UntilAsync(() => !ReferenceEquals(shown, popular.PopularListGruoped) && !popular.IsLoading, "refreshed");

            // Last item, taken from the second section.
            var post = popular.PopularListGruoped.OfType<PopularModel>().Last();
            popular.GoToArticleDetailsCommand.Execute(post);
            Assert.Equal(post.Title, (await ShownWebview(host, post.Link)).ArticleTitle);
        }

        [Fact]
        public async Task FailedFetches_LeaveTheTabsIdle_AndTheAppRunning()
        {
            // These three files are deleted before launch, so the first fetches of those tabs
            // fail; the home feed is left in place.
            using var host = AppHost.Start(data =>
            {
                File.Delete(Path.Combine(data, "json/mobile/latest_news/latest_news.js"));
                File.Delete(Path.Combine(data, "json/mobile/popular/popular.js"));
                File.Delete(Path.Combine(data, "json/mobile/videos/video_landing_page.json"));
            });
            var dashboard = Dashboard(host);
            // Home still loads, which shows that the app started despite the other failures.
            await host.UntilAsync(() => dashboard.HomeViewModel.HomeItems != null, "home items");

            // Runs another latest news fetch, which fails the same way.
            dashboard.LatestNewsViewModel.RefreshPageCommand.Execute(null);
            await host.UntilAsync(() => !dashboard.LatestNewsViewModel.IsLoading && !dashboard.PopularViewModel.IsLoading
                && !dashboard.VideosViewModel.IsLoading, "idle");
            // After failing, these lists stay null rather than becoming empty lists.
            Assert.Null(dashboard.LatestNewsViewModel.LatestNewsGruoped);
            Assert.Null(dashboard.PopularViewModel.PopularListGruoped);
            Assert.Null(dashboard.VideosViewModel.Videos);
            Assert.IsType<DashboardViewModel>(host.ShownViewModel);
        }

        [Fact]
        public async Task Videos_ListPagesThroughLoadMore_AndRefreshStartsAgain()
        {
            // Adds 21 copies of the first served video. With the final count of 25 asserted below,
            // the list holds 25 videos in all.
            using var host = AppHost.Start(data => EditJson(Path.Combine(data, "json/mobile/videos/video_landing_page.json"), root =>
            {
                var matrix = root["Matrix"].AsArray();
                var model = matrix[0].DeepClone();
                for (var i = 1; i <= 21; i++)
                {
                    var video = model.DeepClone();
                    // Each copy gets its own entry_id and title, so the copies can be told apart.
                    video["entry_id"] = (6000 + i).ToString();
                    video["Title"] = "Extra video " + i;
                    matrix.Add(video);
                }
            }));
            var videos = Dashboard(host).VideosViewModel;
            await host.UntilAsync(() => videos.Videos != null && !videos.IsLoading, "videos");

            // The first page holds 10 videos.
            Assert.Equal(10, videos.Videos.Count);
            Assert.Equal(new[] { "Weekly Roundup: May 20", "Panel: Senate Outlook" }, videos.Videos.Take(2).Select(v => v.Title));

            // Each load more adds at most 10: 10 becomes 20, then 25 with the last 5. A third call
            // with nothing left keeps 25.
            foreach (var expected in new[] { 20, 25, 25 })
            {
                videos.LoadMoreVideosCommand.Execute(null);
                // Waiting for IsLoadingMoreItems to turn off as well as for the count keeps the
                // next call from overlapping this one.
                await host.UntilAsync(() => !videos.IsLoadingMoreItems && videos.Videos.Count == expected, "page of " + expected);
            }
            // Pages keep the served order, so the last video added ends the list.
            Assert.Equal("Extra video 21", videos.Videos.Last().Title);

            videos.RefreshPageCommand.Execute(null);
            // A refresh starts again from the first page of 10.
            await host.UntilAsync(() => !videos.IsLoading && videos.Videos.Count == 10, "first page again");
        }

        [Fact]
        public async Task Videos_OpenTheirPlayer_AndARelatedVideoOpensInTurn()
        {
            using var host = AppHost.Start();
            var videos = Dashboard(host).VideosViewModel;
            await host.UntilAsync(() => videos.Videos != null && !videos.IsLoading, "videos");

            // A stream plays in RemoteVideoPage.
            var stream = videos.Videos.First();
            // The first served video has a stream URL and opens in RemoteVideoPage.
            videos.GoToVideoPlayerCommand.Execute(stream);
            await host.UntilAsync(() => host.ShownPage is RemoteVideoPage, "remote video page");
            var remote = (RemoteVideoViewModel)host.ShownViewModel;
            Assert.Equal("Weekly Roundup: May 20", remote.Title);
            Assert.Equal(stream.JwStreamUrl, remote.Url);
            Assert.Equal(stream.Description, remote.DescriptionSource.Html);
            // Shows the options, then clicks the page's CloseButton, which must hide them again.
            remote.ShowOptionsCommand.Execute(null);
            ((RemoteVideoPage)host.ShownPage).FindByName<Button>("CloseButton").SendClicked();
            Assert.False(remote.IsOptionsVisible);

            // Its related video (an embed code) opens in EmbedcodePage.
            var related = Assert.Single(remote.RelatedVideos);
            // The single related video carries an embed code and opens in EmbedcodePage.
            remote.GoToRelatedVideoPageCommand.Execute(related);
            await host.UntilAsync(() => host.ShownPage is EmbedcodePage, "embed code page");
            var embed = (EmbedcodeViewModel)host.ShownViewModel;
            Assert.Equal("Panel: Senate Outlook", embed.Title);
            // The embed HTML becomes the page's HTML source.
            Assert.Equal(related.Embed, embed.Source.Html);
            Assert.Equal("The panel looks at the Senate map.", embed.DescriptionSource.Html);

            // A YouTube video opens in YoutubePage.
            var youtube = new VideoModel { Title = "On YouTube", Description = "A talk.", Link = "https://www.youtube.com/watch?v=abc123" };
            // This model is built in the test with only a title, description and YouTube link; its
            // link leads to YoutubePage.
            videos.GoToVideoPlayerCommand.Execute(youtube);
            await host.UntilAsync(() => host.ShownPage is YoutubePage, "youtube page");
            var player = (YouTubeViewModel)host.ShownViewModel;
            Assert.Equal("On YouTube", player.Title);
            Assert.Equal(youtube.Link, player.Url);
            Assert.Equal("A talk.", player.DescriptionSource.Html);
        }

        [Fact]
        public async Task Menu_ListsTheSiteMenuInTwoColumns_AndARowOpensItsLink()
        {
            using var host = AppHost.Start();
            var dashboard = Dashboard(host);
            // Both menu columns start out null and are filled once the site menu has loaded.
            await host.UntilAsync(() => dashboard.MenuLeftItems != null && dashboard.MenuRigthItems != null, "menu");

            // Lists are split across the two columns: Senate and News on the left, Governor on the
            // right.
            Assert.Equal(new[] { "Senate", "News" }, dashboard.MenuLeftItems.Select(list => list.ListName));
            Assert.Equal(new[] { "Governor" }, dashboard.MenuRigthItems.Select(list => list.ListName));

            dashboard.ShowFlyoutMenuCommand.Execute(null);
            // The menu is opened first, so the checks below can see a selection close it.
            Assert.True(dashboard.IsMenuOpen);

            // A general category has no link of its own: its header opens nothing.
            var news = dashboard.MenuLeftItems[1];
            // A general category has no link, so selecting its header leaves the dashboard shown.
            Assert.True(news.IsGeneralCategory);
            dashboard.MenuHeaderSelectedCommand.Execute(news);
            Assert.IsType<DashboardViewModel>(host.ShownViewModel);

            var row = news.ListRows.Last();
            Assert.Equal("Economy", row.RowName);
            dashboard.MenuItemSelectedCommand.Execute(row);
            // This row's link is a full address, and the web view takes its title from the row
            // name.
            Assert.Equal("Economy", (await ShownWebview(host, "https://www.pridelix.example/economy/")).ArticleTitle);
            // Selecting a row also closes the menu.
            Assert.False(dashboard.IsMenuOpen);

            // A race row's link is a path of the site.
            await host.Navigation.GoBackAsync();
            // A race row's link is a path, so the web view shows it joined to BaseUrl.
            dashboard.MenuItemSelectedCommand.Execute(dashboard.MenuLeftItems[0].ListRows[0]);
            await ShownWebview(host, host.BaseUrl + "/epolls/2024/senate/az/arizona_senate_hale_vs_moreno-7383.html");

            // The menu's Search opens the site's search page.
            await host.Navigation.GoBackAsync();
            dashboard.ShowFlyoutMenuCommand.Execute(null);
            // Finds the Search label among the flyout's children by its text; Single fails if
            // there is none or more than one.
            var search = ((DashboardPage)host.ShownPage).FindByName<FlyoutView>("FlyoutMenu").Children.OfType<Label>().Single(l => l.Text == "Search");
            // SendTapped raises the tap gesture the way a touch would.
            search.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(search);
            Assert.Equal("Search", (await ShownWebview(host, host.BaseUrl + "/search")).ArticleTitle);
            Assert.False(dashboard.IsMenuOpen);
        }

        [Fact]
        public async Task DashboardCommands_OpenTheirPages_AndChangeTheTab()
        {
            using var host = AppHost.Start();
            var dashboard = Dashboard(host);

            dashboard.GoToSettingsPageCommand.Execute(null);
            // The pages are checked by type name.
            await host.UntilAsync(() => host.ShownPage.GetType().Name == "SettingsPage", "settings");
            await host.Navigation.GoBackAsync();
            dashboard.GoToSubscriptionPageCommand.Execute(null);
            await host.UntilAsync(() => host.ShownPage.GetType().Name == "SubscriptionPage", "subscription");
            await host.Navigation.GoBackAsync();

            // Each command opens the site page under the path it is paired with; going back
            // between them keeps the dashboard's commands reachable.
            foreach (var (command, path) in new[] { (dashboard.GoToPrivacyPolicyPageCommand, "privacy-policy"),
                (dashboard.GoToTermsOfUsePageCommand, "terms-of-use"), (dashboard.GoToNewsletterCommand, "newsletter") })
            {
                command.Execute(null);
                // TrimEnd lets the expected address match whether or not BaseUrl ends in a slash.
                await ShownWebview(host, host.BaseUrl.TrimEnd('/') + "/" + path);
                await host.Navigation.GoBackAsync();
            }

            dashboard.ShowFlyoutMenuCommand.Execute(null);
            // Changing the tab selects index 4 and closes the open menu.
            dashboard.ChangeCurrentTabCommand.Execute(4);
            Assert.Equal(4, dashboard.SelectedIndex);
            Assert.False(dashboard.IsMenuOpen);
            // SelectionChangedCommand sets SelectedIndex to the index passed.
            dashboard.SelectionChangedCommand.Execute(1);
            Assert.Equal(1, dashboard.SelectedIndex);
        }

        [Fact]
        public void MenuColumns_FollowThePhoneWidthRule()
        {
            using var host = AppHost.Start();
            var dashboard = Dashboard(host);

            // Width paired with the expected column width: below 400 a column is the full width
            // (399 gives 399), at 400 and 600 it is half, and at 700 a third.
            foreach (var (width, columnWidth) in new[] { (700, 700 / 3.0), (600, 300), (399, 399), (400, 200) })
            {
                dashboard.PageWidth = width;
                // Compared to 6 decimal places, because 700 / 3 is not exact.
                Assert.Equal(columnWidth, dashboard.MenuColumsWidth, 6);
            }
        }

        [Fact]
        public async Task Webview_OptionsOpenInBrowser_Share_AndCopyTheLink()
        {
            using var host = AppHost.Start();
            const string url = "https://www.pridelix.example/articles/2024/05/20/early_voting_rules_change.html";
            // Navigates straight to the web view route with Url and Title parameters, without
            // going through a dashboard command.
            await host.Navigation.NavigateAsync(pridelix.IoC.NavigationRoutes.WebviewPage,
                new Prism.Navigation.NavigationParameters { { "Url", url }, { "Title", "Early Voting" } });
            var webview = await ShownWebview(host, url);
            var page = (WebviewPage)host.ShownPage;

            // Opens the options, taps the named option's label, and checks that every option hides
            // the options again.
            void Tap(string option)
            {
                webview.ShowOptionsCommand.Execute(null);
                Assert.True(webview.IsOptionsVisible);
                var label = page.FindByName<Label>(option);
                label.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(label);
                Assert.False(webview.IsOptionsVisible);
            }

            Tap("OpenBrowserOption");
            // Open in browser goes through Launcher, which records the address.
            Assert.Equal(url, Launcher.Opened.Last());

            Tap("ShareOption");
            var shared = Share.Requests.Last();
            // The share request carries the page's Title parameter and its url.
            Assert.Equal(("Early Voting", url), (shared.Title, shared.Uri));

            Tap("CopyOption");
            Assert.Equal(url, await Clipboard.GetTextAsync());

            // Cancel closes the options without any other action.
            webview.ShowOptionsCommand.Execute(null);
            page.FindByName<Button>("CancelOption").SendClicked();
            Assert.False(webview.IsOptionsVisible);

            // The base view model's share shares a link of the site.
            webview.ShareCommand.Execute("/politics/");
            // The shared text is BaseUrl with the relative path appended.
            Assert.Equal(host.BaseUrl + "/politics/", Share.Requests.Last().Text);

            // Going back pops the web view and leaves the dashboard shown.
            webview.GoBackCommand.Execute(null);
            await host.UntilAsync(() => host.ShownViewModel is DashboardViewModel, "back on the dashboard");
        }

        [Fact]
        public async Task Elections_ListsTheWidgets_AndRefreshes()
        {
            using var host = AppHost.Start();
            var elections = Dashboard(host).ElectionsViewModel;
            await host.UntilAsync(() => elections.Elections != null && !elections.IsLoading, "elections");

            // Each entry is one widget's HTML, so Contains checks a substring of that HTML.
            Assert.Equal(3, elections.Elections.Count);
            Assert.Contains("senate_2024_map", elections.Elections[0]);
            Assert.Contains("house_2024_map", elections.Elections[2]);

            // The tab shows each widget as a web view of its HTML, its relative addresses under the site's address.
            var tab = (CollectionView)Dashboard(host).MainTabview.Items[5].Content;
            Assert.Same(elections.Elections, tab.ItemsSource);
            // CreateContent builds one item view from the template; setting its BindingContext
            // lets the bindings produce the WebView's Source.
            var widget = (WebView)tab.ItemTemplate.CreateContent();
            widget.BindingContext = elections.Elections[0];
            var source = Assert.IsType<HtmlWebViewSource>(widget.Source);
            // BaseUrl is the server's address, so relative addresses in the widget resolve against
            // it.
            Assert.Equal((elections.Elections[0], host.BaseUrl), (source.Html, source.BaseUrl));

            var shown = elections.Elections;
            elections.RefreshPageCommand.Execute(null);
            await host.UntilAsync(() => !ReferenceEquals(shown, elections.Elections) && !elections.IsLoading, "refreshed");
            // A new instance holding the same widgets: Assert.Equal compares the collections
            // element by element.
            Assert.Equal(shown, elections.Elections);
        }

        [Fact]
        public async Task Elections_EmptyPayload_ShowsTheError()
        {
            // The payload has an empty iframes array, so there are no widgets to show.
            using var host = AppHost.Start(data => File.WriteAllText(Path.Combine(data, "widgets/elections_tab_ios.json"), "{\"iframes\": []}"));
            var elections = Dashboard(host).ElectionsViewModel;

            // The error reaches Crashlytics with the exception type's full name as its domain; the
            // wait also needs loading to have ended.
            await host.UntilAsync(() => Crashlytics.SharedInstance.RecordedErrors.Any(error => error.Domain == typeof(ElectionResultsException).FullName)
                && !elections.IsLoading, "error logged");
            await host.UntilAsync(() => Alerts(host).Count > 0, "error shown");
            // On this error Elections stays null.
            Assert.Null(elections.Elections);
            Assert.IsType<DashboardViewModel>(host.ShownViewModel);
        }
    }
}
