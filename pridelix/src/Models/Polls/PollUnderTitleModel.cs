/*
 * Holds an id, a display name and raw body text. UnderTitles is produced by GetUnderTitleData on
 * every read rather than kept in a field.
 */
using System.Collections.Generic;

namespace pridelix.Models.Polls
{
    public partial class PollUnderTitleModel
    {
        #region private variable
        private string _id;
        private string _body;
        private string _displayName;
        #endregion

        #region public variable
        public string Id { get => _id; set => _id = value; }
        public string DisplayName { get => _displayName; set => _displayName = value; }
        /// <summary>
        /// Set-only; the body text is kept as one raw string in _body.
        /// </summary>
        public string Body { set => _body = value; }
        public List<UnderTitleModel> UnderTitles { get => GetUnderTitleData(); }
        #endregion
    }
}
