/*
 * Holds the settings and content for one poll page as plain properties, mostly strings, plus
 * nested snapshot, candidate and poll lists. The only logic is in three computed properties over
 * the under-title text. One swaps formatting markers for HTML strong tags, and the other two turn
 * the text into link models through the ParseLinks extension. They are recomputed on every read
 * and keep no state, so callers only need to set UnderTitleSmall or UnderTitleMobile before
 * reading them.
 */
using System;
using System.Collections.Generic;
using pridelix.Constants;
using pridelix.Extensions;

namespace pridelix.Models.Polls
{
    public class CompletePoolDetailsModel
    {
          public string Title { get; set; }
        
        public string Description { get; set; }
        
        public string Races { get; set; }

        /// <summary>
        /// Typed as object, so any value can be assigned here, and readers must check its runtime
        /// type before they use it.
        /// </summary>
        public object PollFinalResultsSource { get; set; }

        public string PollShowTrackingLatest { get; set; }

        public string PollShowTrackingTable { get; set; }

        public string PollPublishForEmbed { get; set; }

        public string PollCustomTitle { get; set; }

        public string PollMobileChartTitle { get; set; }

        public string PollDropdownTitle { get; set; }

        public string PollStatus { get; set; }
        
        public string PollTags { get; set; }
        
        public string PollCategory { get; set; }

        public string PollRcpavgMin { get; set; }

        public string PollShortNews { get; set; }

        public string PollLongNews { get; set; }

        public string PollState { get; set; }

        public string PollUrl { get; set; }

        public string PollPublishDate { get; set; }

        public string StateAbbr { get; set; }

        public string Year { get; set; }

        public string YearId { get; set; }

        public string PollSpreadChart { get; set; }

        public string PollEmbed { get; set; }

        public string PollChart { get; set; }

        public string PollMap { get; set; }

        public string PollIntrade { get; set; }

        public string PollImages { get; set; }

        public string PollBelowTitle { get; set; }

        public string PollSnapshot { get; set; }

        public string PollHouse50 { get; set; }

        public string PollHouseDistrict { get; set; }

        public string PollTopNews { get; set; }

        public string PollLatestPolls { get; set; }

        public string PollConfigurableModules { get; set; }

        public string PollOverrideTrend { get; set; }

        public string PollOverrideCandidateColor { get; set; }

        public string PollDownload { get; set; }

        public string PollDataTable { get; set; }
        
        /// <summary>
        /// These values are kept as raw strings and are not parsed here, so any numeric or yes/no
        /// meaning is left to the code that reads them.
        /// </summary>
        public string PollSampleSize { get; set; }
        
        public string PollMarginError { get; set; }
        
        public string PollConfidenceInterval { get; set; }
        
        public string PollUndecided { get; set; }
        
        public string PollTrend { get; set; }

        public string PollShortNewsShow { get; set; }
        
        public string PollLongNewsShow { get; set; }
        
        public string PollDataTableLimit { get; set; }
        
        public string PollDataTableYearFormat { get; set; }
        
        public string PollPollsterSmall { get; set; }

        public string PollHouseSeat { get; set; }

        public string PollHouseOpen { get; set; }

        public string PollDataTableIncrement { get; set; }
        public string PollNonCompete { get; set; }
        public string PollSpreadPrefix { get; set; }
        public string PollLayout { get; set; }
        public string PollType { get; set; }
        /// <summary>
        /// Also typed as object, so the same runtime type check applies.
        /// </summary>
        public object PollUnderCustom { get; set; }
        public string PollPageDesc { get; set; }
        public string PollSmallScreensFlip { get; set; }
        public string PollWidthDiagonal { get; set; }
        public string PollShowRightCol { get; set; }
        public string PollShowVideoAd { get; set; }
        public string ViewUrl { get; set; }
        public string Id { get; set; }
        public string DistrictName { get; set; }
        public List<object> TopNewsContent { get; set; }
        /// <summary>
        /// Unlike the string and list properties, this is never null and is 0 until set.
        /// </summary>
        public int DaldefenCount { get; set; }
        public SnapshotModel Snapshot { get; set; }
        public List<CandidateModel> Candidate { get; set; }
        public List<PollDetailsModel> Polls { get; set; }
        public string UnderTitle { get; set; }
        public string UnderTitleMobile { get; set; }
        public string UnderTitleTablet { get; set; }
        public string UnderTitleSmall { get; set; }

        /// <summary>
        /// A null UnderTitleSmall makes the whole chain short-circuit to null. Otherwise every
        /// opening marker becomes "&lt;strong&gt;" and every closing marker becomes
        /// "&lt;/strong&gt;". For example, with markers M1 and M2, "M1Ohio M2" yields
        /// "&lt;strong&gt;Ohio &lt;/strong&gt;".
        /// </summary>
        public string UnderTitleSmallFormated => UnderTitleSmall?.Replace(UserDetailsConstants.DatatableTitleFormat, "<strong>").Replace(UserDetailsConstants.DatatableBackTitleFormat, "</strong>");

        /// <summary>
        /// Null, empty or whitespace-only text gives null rather than an empty list, so callers
        /// must handle null. The list is built again on each read.
        /// </summary>
        public List<UnderTitleModel> UnderTitleSmallLinks => string.IsNullOrWhiteSpace(UnderTitleSmall) ?  null : UnderTitleSmall.ParseLinks();
        
        /// <summary>
        /// Uses the same null rule and rebuilds the list on each read, but works on the mobile
        /// under-title.
        /// </summary>
        public List<UnderTitleModel> UnderTitleMobileLinks => string.IsNullOrWhiteSpace(UnderTitleMobile) ?  null : UnderTitleMobile.ParseLinks();
    }
}
