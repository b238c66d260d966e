/*
 * Holds one home-page item: text for title, date, author, links, comments, guid and category;
 * integer template, subscription and location codes; and nested media.
 */
using pridelix.DTOs.Common;

namespace pridelix.DTOs.Home
{
    public class HomeItemDTO
    {
        /// <summary>
        /// No JsonPropertyName attributes here, so each JSON key must match the property name as
        /// the serializer options allow.
        /// </summary>
        public string Title { get; set; }
        public string PubDate { get; set; }
        public string Author { get; set; }
        public int Template { get; set; }
        public string Description { get; set; }
        public int Subscription { get; set; }
        public string Link { get; set; }
        public string OriginalLink { get; set; }
        public string MobileLink { get; set; }
        public string Comments { get; set; }
        public string Guid { get; set; }
        public string Category { get; set; }
        public int Location { get; set; }
        public MediaDTO Media { get; set; }
    }
}
