/*
 * Describes one related video found under VideoDTO.Related; every property is nullable, so missing
 * JSON keys just leave nulls.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Videos
{
    public class RelatedVideoDTO
    {
        public string? Id { get; set; }

        public string? Title { get; set; }

        public string? Date { get; set; }

        public AuthorVideoDTO? Author { get; set; }

        /// <summary>
        /// The key here is img_url, while VideoDTO reads its picture from image_url.
        /// </summary>
        [JsonPropertyName("img_url")]
        public string? ImgUrl { get; set; }

        public string? Description { get; set; }

        public string? Excerpt { get; set; }

        public string? Embed { get; set; }

        public string? Link { get; set; }

        public List<string>? Tags { get; set; }
    }
}
