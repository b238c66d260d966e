/*
 * Holds one historical entry: its candidates, a date and an ArrowSpread string, each with a
 * private getter.
 */
using pridelix.Models.Polls;
using System.Collections.Generic;

namespace pridelix.Models.Common
{
    public class HistoricalArrModel
    {
        public List<CandidateModel> Candidate { set; private get; }
        public string Date { set; private get; }
        public string ArrowSpread { set; private get; }
    }
}
