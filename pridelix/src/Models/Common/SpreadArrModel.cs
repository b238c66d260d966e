/*
 * Holds a race's winner name, spread value and year, all as strings.
 */
namespace pridelix.Models.Common
{
    public class SpreadArrModel
    {
        public string WinnerName { set; private get; }
        public string SpreadVal { set; private get; }
        public string Year { set;private get; }
    }
}
