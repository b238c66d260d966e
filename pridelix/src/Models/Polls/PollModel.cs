/*
 * Represents one poll entry in a list as plain fields with no change notification: raw text
 * fields, a Xamarin.Forms row Color and a list of candidates. Two values are computed on every
 * read instead of being stored. CandidatesData comes from GetCandidatesData, and PollDate turns
 * the short "MMM d" Date text into a DateTime. PollDate uses the same year rule as the group and
 * header models, so an entry from late in the year, read early in the next year, is dated to the
 * previous year.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace pridelix.Models.Polls
{
    public partial class PollModel : BasePollModel
    {
        #region Private variable for property
        private string _date;
        private string _pollster;
        private string _race;
        private string _chart;
        private string _postType;
        private string _link;
        private string _feed;
        private string _year;
        private string _type;
        private string _state;
        private string _pollId;
        private string _spread;
        private string _spreadAff;
        private string _dataUrl;
        private Color _rowColor;
        private List<CandidateModel> _candidate;
        #endregion

        #region Public properties

        /// <summary>
        /// Short month-day text such as "Mar 5". It must be non-null before PollDate is read,
        /// because the parse trims it first.
        /// </summary>
        public string Date { get => _date; set => _date = value; }
        public string Pollster { get => _pollster; set => _pollster = value; }
        public string Race { get => _race; set => _race = value; }
        public string Chart { set => _chart = value; }
        public string PostType { set => _postType = value; }
        public string Link { set => _link = value; }
        public string Feed { set => _feed = value; }
        public string Year { set => _year = value; }
        public string Type { get => _type; set => _type = value; }
        public string State { set => _state = value; }
        public string PollId { get => _pollId; set => _pollId = value; }
        public string Spread { get => _spread; set => _spread = value; }
        public string SpreadAff { set => _spreadAff = value; }
        public string DataUrl { set => _dataUrl = value; }
        public List<CandidateModel> Candidate { set => _candidate = value; }
        public Color RowColor { set => _rowColor = value; }
        /// <summary>
        /// Recomputed on every read; nothing is cached.
        /// </summary>
        public string CandidatesData { get => GetCandidatesData(); }
        public DateTime PollDate { get => GetFormattedPollDate(); }
        #endregion

        #region Common method
        /// <summary>
        /// Example: read on June 10, "Mar 5" gives March 5 of this year. "Nov 20" first becomes
        /// November 20 of this year, which is after now, so it moves back a year. A failed parse
        /// leaves default(DateTime), which becomes January 1 of the current year.
        /// </summary>
        DateTime GetFormattedPollDate()
        {
            DateTime dateValue;
            DateTime.TryParseExact(_date.Trim(), "MMM d", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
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
