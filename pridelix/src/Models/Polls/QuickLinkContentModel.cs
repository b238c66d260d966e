/*
 * Holds one quick link as a title and a link string, both set through setters only.
 */
namespace pridelix.Models.Polls
{
    public class QuickLinkContentModel
    {
        #region Private variable for property
        private string _title;
        private string _link;
        #endregion

        #region Public variable for property
        public string Title { set => _title = value; }
        public string Link { set => _link = value; }
        #endregion
    }
}
