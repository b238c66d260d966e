/*
 * Describes one quick-links section by id, year, title, order and raw content text. Its Links list
 * is produced by GetLinks on every read instead of being stored.
 */
using System.Collections.Generic;

namespace pridelix.Models.Polls
{
    public partial class QuickLinksModel
    {
        #region Private variable for property
        private string _quickLinksId;
        private string _yearId;
        private string _quickLinksTitle;
        private string _quickLinksContent;
        private string _quickLinksOrder;
        #endregion

        #region Public variable for property
        public string QuickLinksId { set => _quickLinksId = value; }
        public string YearId { set => _yearId = value; }
        public string QuickLinksTitle { get => _quickLinksTitle; set => _quickLinksTitle = value; }
        /// <summary>
        /// The whole content arrives as a single string and is kept unchanged in
        /// _quickLinksContent.
        /// </summary>
        public string QuickLinksContent { set => _quickLinksContent = value; }
        public string QuickLinksOrder { set => _quickLinksOrder = value; }
        public List<QuickLinkContentModel> Links { get => GetLinks(); }
        #endregion
    }
}
