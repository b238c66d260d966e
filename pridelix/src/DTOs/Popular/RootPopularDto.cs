/*
 * Splits popular items into two windows, read from the last_24_hours and last_7_days keys, each
 * with its own PopularListDto.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Popular
{
    public class RootPopularDto
    {
        [JsonPropertyName("last_24_hours")]
        public PopularListDto Last24Hours { get; set; }

        [JsonPropertyName("last_7_days")]
        public PopularListDto Last7Days { get; set; }
    }
}
