/*
 * Plain holder for one dropdown entry, with no change notification.
 */
namespace pridelix.Models.Polls
{
    public class PollDropdownModel
    {
        #region Private variable for property
        private string _id;
        private string _title;
        private string _url;
        private string _listOrder;
        #endregion

        #region Public variable for property
        public string Id { get => _id; set => _id = value; }
        public string Title { get => _title; set => _title = value; }
        public string Url { get => _url; set => _url = value; }
        public string ListOrder { set => _listOrder = value; }
        /// <summary>
        /// True only when Url contains a non-whitespace character; null, "" and "   " all give
        /// false.
        /// </summary>
        public bool IsEnable { get => !string.IsNullOrWhiteSpace(_url); }
        #endregion
    }
}
