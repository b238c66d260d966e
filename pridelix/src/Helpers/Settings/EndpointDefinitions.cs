/*
 * Relative request paths for the app's remote content, kept as constants. Each path starts with
 * "/" and carries no host, so a caller joins it to a base URL before use.
 */
namespace pridelix.Helpers.Settings
{
    public class EndpointDefinitions
    {
        public const string Home = "/json/mobile/homepage/home.js";

        public const string LatestNews = "/json/mobile/latest_news/latest_news.js";

        public const string Videos = "/json/mobile/videos/video_landing_page.json";

        public const string LatestPolls = "/json/mobile/latest_polls/index.js";

        public const string LatestPollsTypes = "/epolls/latest_polls/pres_general/index.js";

        /// <summary>
        /// "{id}" is a literal token, and the path cannot be used until a caller replaces it with a
        /// race id.
        /// </summary>
        public const string PollDetails = "/json/mobile/race/{id}/race_data.json";

        public const string Popular = "/json/mobile/popular/popular.js";

        public const string QuickLinks = "/json/mobile/quick_links/30.json";

        public const string UnderTitles = "/json/mobile/under_titles/main.json";

        public const string MenuUrl = "/json/menu/daldefen_db_menu.json";

        /// <summary>
        /// Already carries a query string, so any further parameter must be appended with "&amp;"
        /// and not "?".
        /// </summary>
        public const string AuthenticationUrl = "/miviren_users_v2/app/api.php?method=login";

        public const string CurrentCrosswordsUrl = "/json/crosswords/current.json";

        /// <summary>
        /// "{date}" must be replaced by the caller; nothing here formats or substitutes it.
        /// </summary>
        public const string CurrentTestCrosswordsUrl = "/auto-crossword/published/json/crosswords/{date}";

        public const string CrosswordsIndexUrl = "/auto-crossword/published/json/crosswords/index.json";

        public const string SyncWithWebUrl = "/miviren_users_v2/apple_to_daldefen.php";

        public const string RacesWithTodayInHistoryUrl = "/fast/2023/today_in_history/today_in_history_published_ids.json";

        /// <summary>
        /// Like PollDetails, the "{id}" token has to be replaced before the request is made.
        /// </summary>
        public const string TodayInHistoryUrl = "/fast/2023/today_in_history/today_in_history_data_{id}.json";

        public const string Elections = "/widgets/elections_tab_ios.json";
    }
}
