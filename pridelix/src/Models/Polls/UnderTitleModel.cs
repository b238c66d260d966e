using Xamarin.Forms;

namespace pridelix.Models.Polls
{
    /// <summary>
    /// Under title model to represent the link and texts under a poll or survey title
    /// </summary>
    public class UnderTitleModel
    {
        /// <summary>
        /// Title and Link are stored as given, with no trimming or validation.
        /// </summary>
        private string _title;
        /// <summary>
        /// The under title of the poll or survey
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _link;
        /// <summary>
        /// The link of the under title, for exemple the forum link is in the "Historical Thread" under title
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
        /// <summary>
        /// Can only be set; nothing in this class reads it back.
        /// </summary>
        private Color _textColor;
        /// <summary>
        /// The color of the under title combined with the link if there is one
        /// </summary>
        public Xamarin.Forms.Color TextColor
        {
            set { _textColor = value; }
        }
    }
}
