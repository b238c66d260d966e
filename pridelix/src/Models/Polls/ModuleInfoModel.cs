/*
 * Holds feed-level metadata as strings, with two yes/no flags turned into booleans.
 */
using Prism.Mvvm;

namespace pridelix.Models.Polls
{
    public class ModuleInfoModel : BindableBase
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string LastBuildDate { get; set; }
        public string Copyright { get; set; }
        public string ShowMoe { get; set; }
        public string ShowSampleSize { get; set; }

        /// <summary>
        /// Only an exact, case-sensitive "Yes" counts, so "yes", "YES" or null all give false.
        /// </summary>
        public bool HaToShowMoe => ShowMoe == "Yes";

        public bool HasToShowSampleSize => ShowSampleSize == "Yes";
    }
}
