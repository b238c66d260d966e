/*
 * Represents one row of a menu list, mapped from ListRowDto; every field arrives as a string.
 */
using Xamarin.CommunityToolkit.ObjectModel;

namespace pridelix.Models.Common
{
    public class ListRowModel : ObservableObject
    {
        public string RowId { set; private get; }
        public string RowName { set; get; }
        public string RowOrder { set; private get; }
        public string RaceId { set; private get; }
        public string Label { set; get; }
        public string LabelUrl { set; get; }
        public string Parent { set; get; }
        public string IsRowsCategory { set; get; }

        /// <summary>
        /// True only for the exact string "1"; null, "true", "01" and " 1" all give false.
        /// </summary>
        public bool IsCategory => IsRowsCategory == "1";

    }
}
