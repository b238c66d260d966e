/*
 * Holds one snapshot's content, title and id, all strings bound to snapshot_-prefixed JSON keys.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class SnapshotDto
    {
        [JsonPropertyName("snapshot_content")]
        public string SnapshotContent { get; set; }

        [JsonPropertyName("snapshot_title")]
        public string SnapshotTitle { get; set; }

        [JsonPropertyName("snapshot_id")]
        public string SnapshotId { get; set; }
    }
}
