/*
 * Describes the menu JSON in three nested levels: a menu group holds lists, and each list holds
 * rows. The JsonPropertyName attributes map the snake_case keys to these properties, so a property
 * can be renamed freely, but changing an attribute string breaks deserialisation of that key.
 * Every scalar is read as a string, ids included.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Common
{
    public class MenuDto
    {
        [JsonPropertyName("menu_id")]
        public string GroupId { get; set; }

        [JsonPropertyName("menu_name")]
        public string GroupName { get; set; }

        [JsonPropertyName("lists")]
        public List<ListDto> Lists { get; set; }
    }

    public class ListDto
    {
        [JsonPropertyName("list_id")]
        public string ListId { get; set; }

        [JsonPropertyName("list_name")]
        public string ListName { get; set; }

        [JsonPropertyName("rows")]
        public List<ListRowDto> ListRows { get; set; }
    }

    public class ListRowDto
    {
        [JsonPropertyName("row_id")]
        public string RowId { get; set; }

        [JsonPropertyName("row_name")]
        public string RowName { get; set; }

        /// <summary>
        /// Kept as text, so sorting on it orders lexically: "10" comes before "2" unless it is
        /// parsed first.
        /// </summary>
        [JsonPropertyName("row_order")]
        public string RowOrder { get; set; }

        [JsonPropertyName("race_id")]
        public string RaceId { get; set; }

        [JsonPropertyName("label")]
        public string Label { get; set; }

        [JsonPropertyName("label_url")]
        public string LabelUrl { get; set; }

        [JsonPropertyName("parent")]
        public string Parent { get; set; }

        /// <summary>
        /// Held as a string rather than a bool, so callers must compare its text.
        /// </summary>
        [JsonPropertyName("is_rows_category")]
        public string IsRowsCategory { get; set; }
    }
}
