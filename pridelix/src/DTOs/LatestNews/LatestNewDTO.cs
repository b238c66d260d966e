/*
 * Holds one latest-news entry with its links, category and type; only CategoryLink renames its
 * key, to category_link, and the rest bind under their own names.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.LatestNews
{
    public class LatestNewDTO
    {
        public string Title { get; set; }
        public string PubDate { get; set; }
        public string Author { get; set; }
        /// <summary>
        /// Typed object, so the description can arrive as any JSON shape and callers must check
        /// what they got.
        /// </summary>
        public object Description { get; set; }
        public string Link { get; set; }
        public string OriginalLink { get; set; }
        public string MobileLink { get; set; }
        public string Guid { get; set; }
        public string Category { get; set; }
        public int Template { get; set; }
        public int Location { get; set; }
        public string Type { get; set; }

        [JsonPropertyName("category_link")]
        public string CategoryLink { get; set; }

    }
}
