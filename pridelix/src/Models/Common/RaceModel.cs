/*
 * Represents one race, mapped from DTOs.Common.Race, with its spread data and a display color.
 */
using pridelix.Helpers.Settings;
using Xamarin.Forms;

namespace pridelix.Models.Common
{
    public class RaceModel
    {
        public string Name { set; get; }
        public string RacePage { set; get; }
        public int RaceId { set; get; }
        public int NumOfYearsAgo { set; private get; }
        public string HistoricalDate { set; private get; }
        public SpreadArrModel SpreadArr { set; private get; }
        /// <summary>
        /// Concatenates the two strings with no separator, so base "B" plus RacePage "/p" gives
        /// "B/p". A null RacePage counts as empty and yields the base alone.
        /// </summary>
        public string CompleteUrl => ConfigurationSettings.ApiBaseUrl + RacePage;
        public Color TextColor { set; private get; }
        public string Title { set; get; }
    }
}
