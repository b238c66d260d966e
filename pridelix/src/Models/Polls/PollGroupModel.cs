/*
 * Groups poll rows under one date heading by being a List<BasePollModel> seeded with the given
 * polls. The heading's "MMM dd" text is turned into a DateTime in the latest year that does not
 * fall after the current moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace pridelix.Models.Polls
{
    public class PollGroupModel : List<BasePollModel>
    {
        #region Private variable for property
        private string _date;
        #endregion

        #region Public variable for property
        public string Date { get => _date; private set => _date = value; }
        public DateTime PollDate { get => GetFormattedPollDate(); }
        #endregion

        #region Constructor
        public PollGroupModel(string date, List<BasePollModel> polls) : base(polls)
        {
            Date = date;
        }
        #endregion

        #region Common method
        /// <summary>
        /// Keeps month and day, swaps in the current year, then steps back a year if the result is
        /// after now. Example: read in March, "Dec 15" becomes this December, which is ahead, so it
        /// becomes last December. A failed parse gives default(DateTime), which shifts to January 1
        /// of this year. A null _date throws at Trim.
        /// </summary>
        DateTime GetFormattedPollDate()
        {
            DateTime dateValue;
            DateTime.TryParseExact(_date.Trim(), "MMM dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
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
