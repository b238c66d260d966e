/*
 * Top-level container for quick-link data: a list of QuickLinksModel sections plus two separate
 * PollDropdownModel lists, each with its own title string.
 */
using System.Collections.Generic;

namespace pridelix.Models.Polls
{
    public class RootQuickLinksModel
    {
        #region Private variable for property
        private List<QuickLinksModel> _quickLinks;
        private List<PollDropdownModel> _quickLinksList1;
        private List<PollDropdownModel> _quickLinksList2;
        private string _quickLinksListTitle1;
        private string _quickLinksListTitle2;
        #endregion

        #region Public variable for property
        public List<QuickLinksModel> QuickLinks { get => _quickLinks; set => _quickLinks = value; }
        /// <summary>
        /// The two dropdown lists are independent of each other. Each keeps whatever list instance
        /// is assigned, including null, and no empty list is created by default.
        /// </summary>
        public List<PollDropdownModel> QuickLinksList1 { get => _quickLinksList1; set => _quickLinksList1 = value; }
        public List<PollDropdownModel> QuickLinksList2 { get => _quickLinksList2; set => _quickLinksList2 = value; }
        public string QuickLinksListTitle1 { set => _quickLinksListTitle1 = value; }
        public string QuickLinksListTitle2 { set => _quickLinksListTitle2 = value; }

        #endregion
    }
}
