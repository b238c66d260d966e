/*
 * Pairs an election's Name with its list of PollDTO entries, and Poll stays null when the JSON
 * omits that key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class ElectionDTO
    {
        public string Name { get; set; }

        public List<PollDTO> Poll { get; set; }
    }
}
