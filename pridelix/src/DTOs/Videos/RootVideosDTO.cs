/*
 * Receives the video feed as six optional lists, one per section, and Posts merges them into one
 * list for callers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Videos
{
    public class RootVideosDTO
    {
        [JsonPropertyName("featured_entry")]
        public List<VideoDTO>? FeaturedEntry { get; set; }

        [JsonPropertyName("featured_entry_related")]
        public List<VideoDTO>? FeaturedEntryRelated { get; set; }

        public List<VideoDTO>? Matrix { get; set; }

        public List<VideoDTO>? Promo { get; set; }

        public List<VideoDTO>? Bottom { get; set; }

        public List<VideoDTO>? Extra { get; set; }

        /// <summary>
        /// Rebuilt on every read, it drops null sections and concatenates the rest in declaration
        /// order without removing duplicates. For example, 1 featured entry, 3 Matrix items and all
        /// else null give 4 videos, featured first.
        /// </summary>
        [JsonIgnore]
        public List<VideoDTO> Posts => new[] { FeaturedEntry, FeaturedEntryRelated, Matrix, Promo, Bottom, Extra }
            .Where(list => list != null).SelectMany(list => list).ToList();
    }
}
