using System;
using Xamarin.Forms;

namespace pridelix.Models.Polls
{
    /// <summary>
    /// Spread model to represent an vote choice
    /// </summary>
    public class SpreadModel
    {
        private string _name;
        /// <summary>
        /// The name of the choice with spaces instead of underlines
        /// </summary>
        public string NameFormated { get => _name.Replace("_", " "); }
        /// <summary>
        /// The name of the choice
        /// </summary>
        public string Name
        {
            set { _name = value; }
        }
        /// <summary>
        /// Affiliation, ValueNum, Rank and Display can only be set; no getter here reads them.
        /// </summary>
        private string _affiliation;
        /// <summary>
        /// The affiliation of the choice (candidate)
        /// </summary>
        public string Affiliation
        {
            set { _affiliation = value; }
        }
        /// <summary>
        /// Value and ValueNum are kept as text; nothing here parses or range-checks them.
        /// </summary>
        private string _value;
        /// <summary>
        /// The value in percentage of the choice
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _valueNum;
        /// <summary>
        /// The value in number of the choice
        /// </summary>
        public string ValueNum
        {
            set { _valueNum = value; }
        }
        private string _rank;
        /// <summary>
        /// The position of the choice
        /// </summary>
        public string Rank
        {
            set { _rank = value; }
        }
        private string _color;
        /// <summary>
        /// The color of the choice
        /// </summary>
        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }
        private string _display;
        /// <summary>
        /// If the choice is visible or not
        /// </summary>
        public string Display
        {
            set { _display = value; }
        }
        /// <summary>
        /// The disapprove value of an approval spread (PollDetailsModel.Disapprove)
        /// </summary>
        public string DValue { get; set; }
        /// <summary>
        /// The undecided value of an approval spread
        /// </summary>
        public string RaceValue { get; set; }
    }
}
