/*
 * Represents a "today in history" day, mapped from HistoryDayResponse by AppBootstrapper. Its
 * Races list is filled through the Race-to-RaceModel map.
 */
using System.Collections.Generic;

namespace pridelix.Models.Common
{
    public class HistoryDayModel
    {
        public string TihRaceType { set; private get; }
        public string TihMaxDate { set; get; }
        public string PubFileName { set; get; }
        public string PubFolderLoc { set; get; }
        public int MainRaceId { set; private get; }
        public List<RaceModel> Races { set; get; }
        public string ShortDate { set; private get; }
            
        public string Date { set; private get; }
    }
}
