using System.Linq;

namespace pridelix.Models.Polls
{
    public partial class PollModel
    {
        // A latest-polls row is always a poll (PollTemplateSelector: "1").
        public string TypeId => "1";

        // "Moreno 47.5, Hale 44.5"
        string GetCandidatesData() =>
            _candidate == null ? string.Empty : string.Join(", ", _candidate.Select(c => $"{c.Name} {c.Value}"));
    }
}
