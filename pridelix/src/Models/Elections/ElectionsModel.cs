using System.Collections.Generic;

namespace pridelix.Models.Elections
{
    /// <summary>
    /// The elections model used for displaying the elections polls
    /// </summary>
    public class ElectionsModel
    {
        private List<string> _iframes;
        /// <summary>
        /// Set the iframe list from a html page to display the elections polls
        /// </summary>
        public List<string> Iframes
        {
            // Keeps the caller's list itself, not a copy; with no getter, only this class can read
            // it.
            set { _iframes = value; }
        }
    }
}
