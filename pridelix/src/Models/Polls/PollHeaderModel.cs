/*
 * Poll-list header row that keeps a "MM/dd" date string and exposes it as a DateTime in the latest
 * year not after now.
 */
using System;
using System.Globalization;

namespace pridelix.Models.Polls
{
    public class PollHeaderModel:BasePollModel
    {
        #region Public properties
        private string _date;
        public string Date { set => _date = value; }
        public DateTime PollDate { get => GetFormattedPollDate(); }
        #endregion

        #region Common method
        DateTime GetFormattedPollDate()
        {
            // Starts from now, so a failed parse returns the current moment. Example: read in
            // January, "03/05" becomes March 5 of this year, which is ahead, so it moves to last
            // year.
            DateTime dateValue = DateTime.Now;
            if (DateTime.TryParseExact(_date.Trim(), "MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed)) dateValue = parsed;
            dateValue = dateValue.AddYears(DateTime.Now.Year - dateValue.Year);
            if (dateValue > DateTime.Now)
            {
                dateValue = dateValue.AddYears(-1);
            }
            return dateValue;
        }
        #endregion
    }
}
