using System.Collections.Generic;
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
    }
}
