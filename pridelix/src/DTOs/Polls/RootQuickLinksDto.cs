/*
 * Groups quick-links blocks with two dropdown lists, each paired by its number with a title
 * string; all five bind to snake_case JSON keys.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class RootQuickLinksDto
    {
        [JsonPropertyName("quick_links")]
        public List<QuickLinksDto> QuickLinks { get; set; }

        /// <summary>
        /// List 1 goes with QuickLinksListTitle1 and list 2 with QuickLinksListTitle2.
        /// </summary>
        [JsonPropertyName("quick_links_list_1")]
        public List<PollDropdownDto> QuickLinksList1 { get; set; }

        [JsonPropertyName("quick_links_list_2")]
        public List<PollDropdownDto> QuickLinksList2 { get; set; }

        [JsonPropertyName("quick_links_list_title_1")]
        public string QuickLinksListTitle1 { get; set; }

        [JsonPropertyName("quick_links_list_title_2")]
        public string QuickLinksListTitle2 { get; set; }
    }
}
