/*
 * Holds one video entry: numbered _0 to _11 string slots, snake_case keys mapped by
 * JsonPropertyName, author details, and a list of RelatedVideoDTO items.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Videos
{
    public class VideoDTO
    {
        /// <summary>
        /// _0 through _11 bind to JSON keys with the same underscore names; all are nullable
        /// strings, so absent keys leave them null.
        /// </summary>
        public string? _0 { get; set; }

        public string? _1 { get; set; }

        public string? _2 { get; set; }

        public string? _3 { get; set; }

        public string? _4 { get; set; }

        public string? _5 { get; set; }

        public string? _6 { get; set; }

        public string? _7 { get; set; }

        public string? _8 { get; set; }

        public string? _9 { get; set; }

        public string? _10 { get; set; }

        public string? _11 { get; set; }

        [JsonPropertyName("entry_id")]
        public string? EntryId { get; set; }

        public string? Origdate { get; set; }

        public string? Embedcode { get; set; }

        public string? Title { get; set; }

        [JsonPropertyName("short_title")]
        public string? ShortTitle { get; set; }

        public string? Description { get; set; }

        public string? Link { get; set; }

        public string? Site { get; set; }

        [JsonPropertyName("show_name")]
        public string? ShowName { get; set; }

        [JsonPropertyName("image_url")]
        public string? ImageUrl { get; set; }

        [JsonPropertyName("jw_asset_id")]
        public string? JwAssetId { get; set; }

        [JsonPropertyName("jw_stream_url")]
        public string? JwStreamUrl { get; set; }

        /// <summary>
        /// A plain string, kept apart from the structured AuthorInfo below.
        /// </summary>
        public string? Author { get; set; }

        /// <summary>
        /// Tags and Related stay null rather than empty when their keys are absent, so check them
        /// before iterating.
        /// </summary>
        public List<string>? Tags { get; set; }

        [JsonPropertyName("author_info")]
        public AuthorInfoDTO? AuthorInfo { get; set; }

        public List<RelatedVideoDTO>? Related { get; set; }
    }
}
