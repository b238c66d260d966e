/*
 * Pairs a name with its list of PollModel entries.
 */
using System.Collections.Generic;

namespace pridelix.Models.Polls
{
    public class ElectionModel
    {
        public string Name { get; set; }
        public List<PollModel> Poll { get; set; }
    }
}
