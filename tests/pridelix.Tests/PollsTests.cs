/*
 * Exercises the dashboard's Polls tab and the poll-details page against sample JSON files under
 * the host's data directory. Several tests change those files with EditJson inside the
 * AppHost.Start callback, before the app reads them. Navigation is driven through view-model
 * commands and confirmed by waiting on ShownPage and ShownViewModel. Rows flattens the mixed list
 * of header rows and poll rows into strings, so grouping and order compare in one assertion.
 * ShownDetails waits for the under-title mobile links, the last thing the details page fills, so
 * assertions see a complete page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using pridelix.Converters;
using pridelix.Dialogs.QuickLinksPopup;
using pridelix.Models.Polls;
using pridelix.ViewModels.Common;
using pridelix.ViewModels.Dashboard;
using pridelix.ViewModels.Dialogs;
using pridelix.ViewModels.Webview;
using pridelix.Views.Pages.Common;
using pridelix.Views.Pages.Webview;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace pridelix.Tests
{
    // The Polls tab (latest polls, top races, quick links) and a race's poll details.
    public class PollsTests
    {
        /// <summary>
        /// {0} takes the race id through string.Format.
        /// </summary>
        const string ChartUrl = "https://www.pollsite.example/poll/race/{0}/ios_app_chart.html";

        static async Task<PollsViewModel> LoadedPolls(AppHost host)
        {
            var polls = ((DashboardViewModel)host.ShownViewModel).PollsViewModel;
            // Needs rows present and no load in flight, since a reload briefly sets IsLoading
            // again.
            await host.UntilAsync(() => polls.Polls.Count > 0 && !polls.IsLoading, "latest polls");
            return polls;
        }

        // Headers show as "# title", polls as "date pollster race spread".
        static List<string> Rows(IEnumerable<BasePollModel> rows) => rows.Select(row => row is PollModel poll
            ? $"{poll.Date} {poll.Pollster} {poll.Race} {poll.Spread}"
            : "# " + ((PollStaticHeaderModel)row).Title).ToList();

        /// <summary>
        /// Matching PollName as well keeps an earlier details page from satisfying the wait.
        /// </summary>
        static async Task<PollsDetailsViewModel> ShownDetails(AppHost host, string pollName)
        {
            // the under-title links are filled last (the sample races all have them)
            await host.UntilAsync(() => host.ShownPage is PollsDetailsPage && ((PollsDetailsViewModel)host.ShownViewModel).PollName == pollName
                && ((PollsDetailsViewModel)host.ShownViewModel).UnderTitleMobileLinks != null, "details of " + pollName);
            return (PollsDetailsViewModel)host.ShownViewModel;
        }

        /// <summary>
        /// The web view's URL must match exactly, query string included.
        /// </summary>
        static async Task ShownWebview(AppHost host, string url) =>
            await host.UntilAsync(() => host.ShownPage is WebviewPage && ((WebviewViewModel)host.ShownViewModel).URL == url, "web view with " + url);

        /// <summary>
        /// Parses the whole file, lets the caller change the tree in place, and writes it all back;
        /// used only in setup callbacks so edits land before loading.
        /// </summary>
        static void EditJson(string file, Action<JsonNode> edit)
        {
            var node = JsonNode.Parse(File.ReadAllText(file));
            edit(node);
            File.WriteAllText(file, node.ToJsonString());
        }

        /// <summary>
        /// Builds the path of one race's data file from its id.
        /// </summary>
        static string Race(string dataDir, int id) => Path.Combine(dataDir, "json", "mobile", "race", id.ToString(), "race_data.json");

        [Fact]
        public async Task PollsTab_ShowsLatestPollsUnderHeaders_TopRaces_AndOpensAPoll()
        {
            using var host = AppHost.Start();
            var polls = await LoadedPolls(host);

            // Headers come in under-title order and each poll sits under its race type.
            var expected = new[]
            {
                "# Senate",
                "May 20 Emerson Arizona Senate - Hale vs. Moreno Moreno +3.0",
                "May 16 Marist Arizona Senate - Hale vs. Moreno Moreno +1.0",
                "# Governor",
                "May 20 Emerson Ohio Governor - Brandt vs. Castillo Brandt +6.0",
                "May 16 Marist Ohio Governor - Brandt vs. Castillo Brandt +4.0",
            };
            Assert.Equal(expected, Rows(polls.Polls));
            // CandidatesData joins each candidate's name and value, separated by commas.
            Assert.Equal("Moreno 47.5, Hale 44.5", ((PollModel)polls.Polls[1]).CandidatesData);
            Assert.Equal(new[] { "Arizona Senate - Hale vs. Moreno" }, polls.TopSentateRaces.Select(r => r.Title));
            Assert.Equal(new[] { "Ohio Governor - Brandt vs. Castillo" }, polls.TopGovernorRaces.Select(r => r.Title));
            Assert.Equal("Top Senate Races", polls.QuickLinksTitle1);
            Assert.Equal("Top Governor Races", polls.QuickLinksTitle2);

            // Appearing again and refreshing load again without adding anything twice.
            var shown = polls.Polls;
            // Reloading replaces the Polls collection with a new instance, which the
            // ReferenceEquals check detects; identical contents show nothing was appended twice.
            polls.OnAppearing();
            await host.UntilAsync(() => !polls.IsLoading && !ReferenceEquals(shown, polls.Polls), "loaded again");
            Assert.Equal(expected, Rows(polls.Polls));
            shown = polls.Polls;
            polls.RefreshPageCommand.Execute(null);
            await host.UntilAsync(() => !polls.IsLoading && !ReferenceEquals(shown, polls.Polls), "refreshed");
            Assert.Equal(expected, Rows(polls.Polls));
            Assert.Single(polls.TopSentateRaces);

            // Index 4 is the first poll under the Governor header (0 and 3 are headers).
            polls.GoToPollDetailsCommand.Execute(((PollModel)polls.Polls[4]).PollId);
            await ShownDetails(host, "Ohio Governor - Brandt vs. Castillo");
        }

        [Fact]
        public async Task PollsTab_PutsEachPollUnderTheUnderTitleItsTypeNames_Once()
        {
            using var host = AppHost.Start(data =>
            {
                // Puts a copy of the third poll, a governor poll, at the front with a new
                // pollster, and appends a copy of the second poll whose type matches no under
                // title.
                EditJson(Path.Combine(data, "json", "mobile", "latest_polls", "index.js"), root =>
                {
                    var list = root["Election"]["Poll"].AsArray();
                    var governor = list[2].DeepClone();
                    governor["pollster"] = "Quinnipiac";
                    list.Insert(0, governor);
                    var unknown = list[1].DeepClone();
                    unknown["type"] = "99";
                    list.Add(unknown);
                });
                // Adds a House under title that no poll belongs to.
                EditJson(Path.Combine(data, "json", "mobile", "under_titles", "main.json"),
                    root => root.AsArray().Add(new JsonObject { ["id"] = "23", ["display_name"] = "House", ["body"] = "" }));
            });
            var polls = await LoadedPolls(host);

            // The front clone heads the Governor group, the type-99 copy appears nowhere, and
            // House still gets its header with no rows.
            Assert.Equal(new[] { "# Senate", "Emerson", "Marist", "# Governor", "Quinnipiac", "Emerson", "Marist", "# House" },
                polls.Polls.Select(row => row is PollModel poll ? poll.Pollster : "# " + ((PollStaticHeaderModel)row).Title));
            // The three polls after the two Senate ones are all the Ohio governor race.
            Assert.All(polls.Polls.OfType<PollModel>().Skip(2).Take(3), poll => Assert.StartsWith("Ohio Governor", poll.Race));
        }

        [Fact]
        public async Task QuickLinks_TheDialogGetsItsTitleAndLinks_AndOpensARace()
        {
            using var host = AppHost.Start();
            var polls = await LoadedPolls(host);

            // The argument picks the second quick-link list, so the dialog gets its title.
            polls.ShowQuicklinksDialogCommand.Execute("2");
            await host.UntilAsync(() => host.ShownPage is QuickLinksDialog, "quick links dialog");
            var dialog = (QuickLinksViewModel)host.ShownViewModel;
            Assert.Equal("Top Governor Races", dialog.Title);
            Assert.Equal(new[] { "7386" }, dialog.QuickLinks.Select(l => l.Id));

            dialog.GoToQuickLinkDetailsCommand.Execute(dialog.QuickLinks[0]);
            await ShownDetails(host, "Ohio Governor - Brandt vs. Castillo");

            // The two shortcuts open their list's race.
            polls.SelectedFirstQuickLinkCommand.Execute(null);
            await ShownDetails(host, "Arizona Senate - Hale vs. Moreno");
        }

        [Fact]
        public async Task QuickLinks_ALinkWithoutARace_OpensItsUrlInTheWebView()
        {
            // Adds a link to list 1 with an empty id and only a URL.
            using var host = AppHost.Start(data => EditJson(Path.Combine(data, "json", "mobile", "quick_links", "30.json"),
                root => root["quick_links_list_1"].AsArray().Add(new JsonObject { ["id"] = "", ["title"] = "Senate map", ["url"] = "https://www.pollsite.example/maps/senate" })));
            var polls = await LoadedPolls(host);

            // The tab's top-race list opens it as the dialog does.
            polls.SelectedFirstQuickLinkCommand.Execute(polls.TopSentateRaces.Single(l => l.Title == "Senate map"));
            await ShownWebview(host, "https://www.pollsite.example/maps/senate");
            // Returns to the tab before opening the dialog.
            await host.Navigation.GoBackAsync();

            polls.ShowQuicklinksDialogCommand.Execute("1");
            await host.UntilAsync(() => host.ShownPage is QuickLinksDialog, "quick links dialog");
            var dialog = (QuickLinksViewModel)host.ShownViewModel;
            Assert.Equal("Top Senate Races", dialog.Title);
            Assert.Equal(new[] { "Arizona Senate - Hale vs. Moreno", "Senate map" }, dialog.QuickLinks.Select(l => l.Title));

            dialog.GoToQuickLinkDetailsCommand.Execute(dialog.QuickLinks[1]);
            await ShownWebview(host, "https://www.pollsite.example/maps/senate");
        }

        [Fact]
        public async Task QuickLinks_WithNoTopRaces_TheShortcutsOpenNothing()
        {
            // Empties both quick-link lists.
            using var host = AppHost.Start(data => EditJson(Path.Combine(data, "json", "mobile", "quick_links", "30.json"),
                root => { root["quick_links_list_1"] = new JsonArray(); root["quick_links_list_2"] = new JsonArray(); }));
            var polls = await LoadedPolls(host);
            var shown = host.ShownPage;

            // Cast to AsyncCommand so the test can await completion before checking that no page
            // opened.
            await ((AsyncCommand<PollDropdownModel>)polls.SelectedFirstQuickLinkCommand).ExecuteAsync(null);
            await ((AsyncCommand<PollDropdownModel>)polls.SelectedSecondQuickLinkCommand).ExecuteAsync(null);
            Assert.Same(shown, host.ShownPage);
        }

        [Fact]
        public async Task PollDetails_ShowsChartTableSnapshotLinksAndRaceHistory()
        {
            using var host = AppHost.Start();
            var polls = await LoadedPolls(host);

            polls.GoToPollDetailsCommand.Execute("7383");
            var details = await ShownDetails(host, "Arizona Senate - Hale vs. Moreno");

            // The chart URL carries the race id.
            Assert.Equal(string.Format(ChartUrl, 7383), details.Url);
            Assert.Equal(new[] { "Moreno", "Hale" }, details.Columns.Select(c => c.Title));
            Assert.Equal(new[] { "47.5", "44.5" }, details.DALDEFENAveragePoll.Select(c => c.Title));
            // The first row is the average, flagged by IsDALDEFENAverageData; the two polls
            // follow.
            Assert.Equal(new[] { "DALDEFEN Average", "Emerson", "Marist" }, details.AllPolls.Select(p => p.PollsterName));
            Assert.Equal(new[] { true, false, false }, details.AllPolls.Select(p => p.IsDALDEFENAverageData));
            Assert.Equal("Moreno +1.0", details.AllPolls[1].Spread.Value);
            // Three rows fit on one page, so no load-more view.
            Assert.False(details.ShowLoadMoreView);
            Assert.Equal("Candidates", details.SnapshotTitle);
            Assert.Contains("Luis Moreno (D), Dana Hale (R)", details.SnapshotSource.Html);
            Assert.Equal(new[] { "CANDIDATES" }, details.UnderTitleSmallLinks.Select(l => l.Title));
            Assert.Equal(new[] { "Candidates: Luis Moreno (D), Dana Hale (R)" }, details.UnderTitleMobileLinks.Select(l => l.Title));

            // 7383 is in the published ids: its history day lists the past races, which open in the web view.
            await host.UntilAsync(() => details.Races != null, "race history");
            Assert.Equal(new[] { "2018 Arizona Senate", "2012 Arizona Senate" }, details.Races.Select(r => r.Name));
            details.GoToWebViewCommand.Execute(details.Races[0]);
            await ShownWebview(host, details.Races[0].CompleteUrl);
            // CompleteUrl is built by appending the race's path to a base address.
            Assert.EndsWith("/epolls/2018/senate/az/arizona_senate-6328.html", details.Races[0].CompleteUrl);
        }

        [Fact]
        public async Task PollDetails_Table_CutsNames_PagesThePolls_AndShadesThoseInTheAverage()
        {
            // Gives the first candidate a long name and appends 12 copies of a poll marked outside
            // the average, giving 15 rows with the average row.
            using var host = AppHost.Start(data => EditJson(Race(data, 7383), root =>
            {
                root["candidate"][0]["Name"] = "Maximilianus Moreno";
                var list = root["polls"].AsArray();
                for (var i = 0; i < 12; i++)
                {
                    var poll = list[2].DeepClone();
                    poll["pollster_name"] = "Pollster " + i;
                    poll["data_in_rcpavg"] = "false";
                    list.Add(poll);
                }
            }));
            var polls = await LoadedPolls(host);
            polls.GoToPollDetailsCommand.Execute("7383");
            var details = await ShownDetails(host, "Arizona Senate - Hale vs. Moreno");

            // Column titles are cut to nine characters.
            Assert.Equal(new[] { "Maximilia", "Hale" }, details.Columns.Select(c => c.Title));
            await host.UntilAsync(() => details.ShowLoadMoreView, "load more shown");
            // The first page shows 10 of the 15 rows; one load-more adds the other 5, the last
            // being the twelfth copy.
            Assert.Equal(10, details.AllPolls.Count);
            details.LoadMorePollsCommand.Execute(null);
            Assert.Equal(15, details.AllPolls.Count);
            Assert.Equal("Pollster 11", details.AllPolls[14].PollsterName);
            Assert.False(details.ShowLoadMoreView);

            // The converter maps IsDataInRcpavg to a row colour: row 1 is an original poll in the
            // average, row 3 is the first appended copy.
            var rowColor = new PollDetailsTableBackgroundColorConverter();
            var shaded = rowColor.Convert(details.AllPolls[1].IsDataInRcpavg, typeof(Color), null, null);
            Assert.NotEqual(Color.Transparent, shaded);
            Assert.Equal(Color.Transparent, rowColor.Convert(details.AllPolls[3].IsDataInRcpavg, typeof(Color), null, null));
        }

        [Fact]
        public async Task PollDetails_ARaceNotInThePublishedIds_FetchesNoHistory()
        {
            // The history file exists, but 7386 is not published: the page must not read it.
            using var host = AppHost.Start(data => File.Copy(
                Path.Combine(data, "fast", "2023", "today_in_history", "today_in_history_data_7383.json"),
                Path.Combine(data, "fast", "2023", "today_in_history", "today_in_history_data_7386.json")));
            var polls = await LoadedPolls(host);

            // With no link, the second shortcut opens the first race of list 2.
            polls.SelectedSecondQuickLinkCommand.Execute(null);
            var details = await ShownDetails(host, "Ohio Governor - Brandt vs. Castillo");
            // Races becomes an empty list, not null, once the page decides no history applies.
            await host.UntilAsync(() => details.Races != null, "race history decided");

            Assert.Empty(details.Races);
            Assert.Equal(3, details.AllPolls.Count);
            // The page stays on details; nothing navigated away.
            Assert.Same(details, host.ShownViewModel);
        }

        [Fact]
        public async Task PollDetails_Offline_OpensTheChartInTheWebView()
        {
            using var host = AppHost.Start();
            var polls = await LoadedPolls(host);
            // Connectivity is static, so the finally block restores it for later tests.
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                // Offline, opening a race goes straight to its chart URL in the web view.
                polls.GoToPollDetailsCommand.Execute("7386");
                await ShownWebview(host, string.Format(ChartUrl, 7386));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public async Task PollDetails_UnderTitleLinks_AreParsedFromTheHtml_AndOpenInTheWebView()
        {
            // The HTML holds a linked, bold title with an escaped ampersand, then a bare text part
            // after a bar.
            using var host = AppHost.Start(data => EditJson(Race(data, 7383), root => root["under_title_small"] =
                "<a href=\"https://www.pollsite.example/polls/az?a=1&amp;b=2\"><b>AZ polls</b></a> | CANDIDATES"));
            var polls = await LoadedPolls(host);
            polls.GoToPollDetailsCommand.Execute("7383");
            var details = await ShownDetails(host, "Arizona Senate - Hale vs. Moreno");

            // Tag markup is stripped, leaving the inner text as each title.
            Assert.Equal(new[] { "AZ polls", "CANDIDATES" }, details.UnderTitleSmallLinks.Select(l => l.Title));
            Assert.Null(details.UnderTitleSmallLinks[1].Link);
            // A title without a link does nothing when tapped.
            details.GoToSmallTitleCommand.Execute(details.UnderTitleSmallLinks[1]);
            Assert.Same(details, host.ShownViewModel);

            details.GoToSmallTitleCommand.Execute(details.UnderTitleSmallLinks[0]);
            // The escaped ampersand reaches the web view decoded.
            await ShownWebview(host, "https://www.pollsite.example/polls/az?a=1&b=2");
        }
    }
}
