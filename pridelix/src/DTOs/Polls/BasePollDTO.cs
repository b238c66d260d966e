/*
 * Wraps a single ElectionDTO as the root object that poll JSON is read into.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class BasePollDTO
    {
        public ElectionDTO Election { get; set; }
    }
}
