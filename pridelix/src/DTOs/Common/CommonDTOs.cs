/*
 * Plain data shapes for JSON payloads, with no logic or validation. A day payload nests a list of
 * Race entries, each holding one SpreadArr. HistoricalArr groups Candidate rows under a date.
 * Login and media types carry the rest. Attributes map snake_case or camelCase wire names onto
 * PascalCase properties, while types without attributes take their JSON names from the
 * serializer's naming options.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Common
{
    public class ContentDTO
    {
        public string Url { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Height and Width are typed object, so with System.Text.Json any JSON value, whether
        /// number, string or null, is accepted and arrives as a JsonElement that callers must
        /// inspect.
        /// </summary>
        public object Height { get; set; }
        public object Width { get; set; }
    }

    public class HistoryDayResponse
    {
        [JsonPropertyName("tih_race_type")]
        public string TihRaceType { get; set; }

        [JsonPropertyName("tih_max_date")]
        public string TihMaxDate { get; set; }

        [JsonPropertyName("pub_file_name")]
        public string PubFileName { get; set; }

        [JsonPropertyName("pub_folder_loc")]
        public string PubFolderLoc { get; set; }

        /// <summary>
        /// This is an int, so a JSON null or quoted number here makes System.Text.Json
        /// deserialization fail under default options.
        /// </summary>
        [JsonPropertyName("main_race_id")]
        public int MainRaceId { get; set; }

        [JsonPropertyName("races")]
        public List<Race> Races { get; set; }

        [JsonPropertyName("short_date")]
        public string ShortDate { get; set; }

        [JsonPropertyName("date")]
        public string Date { get; set; }
    }

    public class SpreadArr
    {
        [JsonPropertyName("winnerName")]
        public string WinnerName { get; set; }

        /// <summary>
        /// The spread value and the year arrive as text, not numbers, and callers must parse them
        /// themselves.
        /// </summary>
        [JsonPropertyName("spreadVal")]
        public string SpreadVal { get; set; }

        [JsonPropertyName("year")]
        public string Year { get; set; }
    }

    public class Candidate
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("affiliation")]
        public string Affiliation { get; set; }

        [JsonPropertyName("color")]
        public string Color { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }

        [JsonPropertyName("arrow")]
        public string Arrow { get; set; }
    }

    public class HistoricalArr
    {
        /// <summary>
        /// The key is singular, but it holds a JSON array of candidates.
        /// </summary>
        [JsonPropertyName("candidate")]
        public List<Candidate> Candidate { get; set; }

        [JsonPropertyName("date")]
        public string Date { get; set; }

        [JsonPropertyName("arrow_spread")]
        public string ArrowSpread { get; set; }
    }

    public class Race
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("race_page")]
        public string RacePage { get; set; }

        [JsonPropertyName("race_id")]
        public int RaceId { get; set; }

        [JsonPropertyName("num_of_years_ago")]
        public int NumOfYearsAgo { get; set; }

        [JsonPropertyName("historical_date")]
        public string HistoricalDate { get; set; }

        /// <summary>
        /// Despite its name, this maps to a single object, so a JSON array under "spreadArr" fails
        /// to deserialize.
        /// </summary>
        [JsonPropertyName("spreadArr")]
        public SpreadArr SpreadArr { get; set; }
    }
    public class LoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The lowercase property names match lowercase JSON keys directly, with no attribute or naming
    /// policy needed.
    /// </summary>
    public class Message
    {
        public bool success { get; set; }
        public string message { get; set; }
    }

    public class LoginResponse
    {
        public bool success { get; set; }
        public List<Message> messages { get; set; }
        /// <summary>
        /// Each element of data is untyped and, with System.Text.Json, becomes a JsonElement.
        /// </summary>
        public List<object> data { get; set; }
    }

    public class MediaDTO
    {
        public ContentDTO Content { get; set; }
        public ThumbnailDTO Thumbnail { get; set; }
        public string Title { get; set; }
    }
}
