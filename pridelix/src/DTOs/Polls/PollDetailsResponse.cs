/*
 * Holds one poll page's details as read from JSON with System.Text.Json. JsonPropertyName maps the
 * snake_case keys to properties. Every property has a public setter and a private getter, so
 * deserialization can fill all of them. Serialization writes only the members marked JsonInclude,
 * which are the Poll, Polls and Candidate lists, and no code outside the class can read any value
 * back. The nested types ModuleInfoDTO, PollDetailsDTO, FinalData, SnapshotDto and CandidateDTO
 * hold the structured parts, and the rest are flat strings.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using pridelix.Helpers;
using pridelix.Models;

namespace pridelix.DTOs.Polls
{
    /// <summary>
    /// A plain data holder with no constructor or logic. System.Text.Json creates it through the
    /// implicit parameterless constructor and then calls the setter for each matching key. By
    /// default it ignores JSON keys that have no property here.
    /// </summary>
    public class PollDetailsResponse
    {
        #region Poll_Details

        /// <summary>
        /// There is no JsonPropertyName here, so the key is the property's own name, "ModuleInfo",
        /// unless the serializer options set a naming policy. Matching is case-sensitive by
        /// default. Because the getter is private and there is no JsonInclude, this value is read
        /// in but never written out.
        /// </summary>
        public ModuleInfoDTO ModuleInfo { set; private get; }
        /// <summary>
        /// Poll also takes its key from its own name, "Poll". With default options it is therefore
        /// a different entry from the "polls" array mapped further down.
        /// </summary>
        [JsonInclude] // a list with a private getter is skipped by System.Text.Json without it
        public List<PollDetailsDTO> Poll { set; private get; }
        [JsonPropertyName("title")] public string Title { set; private get; }
        [JsonPropertyName("description")] public string Description { set; private get; }
        [JsonPropertyName("races")] public string Races { set; private get; }
        /// <summary>
        /// Because the type is object, System.Text.Json stores any non-null JSON value here as a
        /// JsonElement. A string, a number or a nested object is accepted without a type error.
        /// PollUnderCustom below behaves the same way.
        /// </summary>
        [JsonPropertyName("poll_final_results_source")] public object PollFinalResultsSource { set; private get; }
        [JsonPropertyName("poll_show_tracking_latest")] public string PollShowTrackingLatest { set; private get; }
        [JsonPropertyName("poll_show_tracking_table")] public string PollShowTrackingTable { set; private get; }
        [JsonPropertyName("poll_publish_for_embed")] public string PollPublishForEmbed { set; private get; }
        [JsonPropertyName("poll_custom_title")] public string PollCustomTitle { set; private get; }
        [JsonPropertyName("poll_mobile_chart_title")] public string PollMobileChartTitle { set; private get; }
        [JsonPropertyName("poll_dropdown_title")] public string PollDropdownTitle { set; private get; }
        [JsonPropertyName("poll_status")] public string PollStatus { set; private get; }
        [JsonPropertyName("poll_tags")] public string PollTags { set; private get; }
        [JsonPropertyName("poll_category")] public string PollCategory { set; private get; }
        [JsonPropertyName("poll_rcpavg_min")] public string PollRcpavgMin { set; private get; }
        [JsonPropertyName("poll_short_news")] public string PollShortNews { set; private get; }
        [JsonPropertyName("poll_long_news")] public string PollLongNews { set; private get; }
        [JsonPropertyName("poll_state")] public string PollState { set; private get; }
        [JsonPropertyName("poll_url")] public string PollUrl { set; private get; }
        [JsonPropertyName("poll_publish_date")] public string PollPublishDate { set; private get; }
        [JsonPropertyName("state_abbr")] public string StateAbbr { set; private get; }
        /// <summary>
        /// These values are typed as string. With default options, a JSON number in any string
        /// property makes deserialization throw a JsonException. Keys such as year, year_id and
        /// poll_sample_size must therefore arrive as quoted strings.
        /// </summary>
        [JsonPropertyName("year")] public string Year { set; private get; }
        [JsonPropertyName("year_id")] public string YearId { set; private get; }
        [JsonPropertyName("poll_spread_chart")] public string PollSpreadChart { set; private get; }
        [JsonPropertyName("poll_embed")] public string PollEmbed { set; private get; }
        [JsonPropertyName("poll_chart")] public string PollChart { set; private get; }
        [JsonPropertyName("poll_map")] public string PollMap { set; private get; }
        [JsonPropertyName("poll_intrade")] public string PollIntrade { set; private get; }
        [JsonPropertyName("poll_images")] public string PollImages { set; private get; }
        [JsonPropertyName("poll_below_title")] public string PollBelowTitle { set; private get; }
        [JsonPropertyName("poll_snapshot")] public string PollSnapshot { set; private get; }
        [JsonPropertyName("poll_house_50")] public string PollHouse50 { set; private get; }
        [JsonPropertyName("poll_house_district")] public string PollHouseDistrict { set; private get; }
        [JsonPropertyName("poll_top_news")] public string PollTopNews { set; private get; }
        [JsonPropertyName("poll_latest_polls")] public string PollLatestPolls { set; private get; }
        [JsonPropertyName("poll_configurable_modules")] public string PollConfigurableModules { set; private get; }
        [JsonPropertyName("poll_override_trend")] public string PollOverrideTrend { set; private get; }
        [JsonPropertyName("poll_override_candidate_color")] public string PollOverrideCandidateColor { set; private get; }
        [JsonPropertyName("poll_download")] public string PollDownload { set; private get; }
        [JsonPropertyName("poll_data_table")] public string PollDataTable { set; private get; }
        [JsonPropertyName("poll_sample_size")] public string PollSampleSize { set; private get; }
        [JsonPropertyName("poll_margin_error")] public string PollMarginError { set; private get; }
        [JsonPropertyName("poll_confidence_interval")] public string PollConfidenceInterval { set; private get; }
        [JsonPropertyName("poll_undecided")] public string PollUndecided { set; private get; }
        [JsonPropertyName("poll_trend")] public string PollTrend { set; private get; }
        [JsonPropertyName("poll_short_news_show")] public string PollShortNewsShow { set; private get; }
        [JsonPropertyName("poll_long_news_show")] public string PollLongNewsShow { set; private get; }
        [JsonPropertyName("poll_data_table_limit")] public string PollDataTableLimit { set; private get; }
        [JsonPropertyName("poll_data_table_year_format")] public string PollDataTableYearFormat { set; private get; }
        [JsonPropertyName("poll_pollster_small")] public string PollPollsterSmall { set; private get; }
        [JsonPropertyName("poll_house_seat")] public string PollHouseSeat { set; private get; }
        [JsonPropertyName("poll_house_open")] public string PollHouseOpen { set; private get; }
        [JsonPropertyName("poll_data_table_increment")] public string PollDataTableIncrement { set; private get; }
        [JsonPropertyName("poll_non_compete")] public string PollNonCompete { set; private get; }
        [JsonPropertyName("poll_spread_prefix")] public string PollSpreadPrefix { set; private get; }
        [JsonPropertyName("poll_layout")] public string PollLayout { set; private get; }
        [JsonPropertyName("poll_type")] public string PollType { set; private get; }
        [JsonPropertyName("poll_under_custom")] public object PollUnderCustom { set; private get; }
        [JsonPropertyName("poll_page_desc")] public string PollPageDesc { set; private get; }
        [JsonPropertyName("poll_small_screens_flip")] public string PollSmallScreensFlip { set; private get; }
        [JsonPropertyName("poll_width_diagonal")] public string PollWidthDiagonal { set; private get; }
        [JsonPropertyName("poll_show_right_col")] public string PollShowRightCol { set; private get; }
        [JsonPropertyName("poll_show_video_ad")] public string PollShowVideoAd { set; private get; }
        [JsonPropertyName("view_url")] public string ViewUrl { set; private get; }
        [JsonPropertyName("id")] public string Id { set; private get; }
        [JsonPropertyName("district_name")] public string DistrictName { set; private get; }
        /// <summary>
        /// Polls is the second list marked JsonInclude, so it is written back out under the key
        /// "polls" on serialization.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("polls")] public List<PollDetailsDTO> Polls { set; private get; }
        /// <summary>
        /// This is the only int property. By default it accepts only a JSON number, and a quoted
        /// value such as "3" throws unless the options allow reading numbers from strings. A
        /// missing key leaves it at 0.
        /// </summary>
        [JsonPropertyName("daldefen_count")] public int DaldefenCount { set; private get; }

        /// <summary>
        /// FinalData and Snapshot are deserialized recursively into their own types. A missing key
        /// or a JSON null leaves them null, and they are never serialized back because their
        /// getters are private.
        /// </summary>
        [JsonPropertyName("final_data")] public FinalData FinalData { set; private get; }

        [JsonPropertyName("snapshot")] public SnapshotDto Snapshot { set; private get; }

        /// <summary>
        /// The singular key "candidate" holds an array. JsonInclude makes this the third and last
        /// member that serialization emits.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("candidate")] public List<CandidateDTO> Candidate { set; private get; }
        /// <summary>
        /// Each under_title variant is a separate key. None of them falls back to another, so a
        /// missing mobile, tablet or small value stays null even when under_title is set.
        /// </summary>
        [JsonPropertyName("under_title")] public string UnderTitle { set; private get; }
        [JsonPropertyName("under_title_mobile")] public string UnderTitleMobile { set; private get; }
        [JsonPropertyName("under_title_tablet")] public string UnderTitleTablet { set; private get; }
        [JsonPropertyName("under_title_small")] public string UnderTitleSmall { set; private get; }

        #endregion
    }
}
