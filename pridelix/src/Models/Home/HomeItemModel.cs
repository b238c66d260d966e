using pridelix.Models.Base;
using System;
using System.Collections.Generic;

namespace pridelix.Models.Home
{
    /// <summary>
    /// Several members are write-only. Their values are stored, but only Title, Author, Template,
    /// Subscription, Link, MobileLink, Category and Description can be read back.
    /// </summary>
    public class HomeItemModel : BaseModel
    {
        /// <summary>
        /// Defaults to true and can only be set from outside.
        /// </summary>
        private bool _showTitle = true;
        /// <summary>
        /// Boolean used for setting the visibility of an home item to false after seeing it one time
        /// </summary>
        public bool ShowTitle
        {
            set { _showTitle = value; }
        }
        /// <summary>
        /// _title backs TitleFormated, which cuts titles of 80 or more characters to the first 80
        /// plus "...". A 100-character title shows 83 characters, and so does one of exactly 80. A
        /// null title throws there.
        /// </summary>
        private string _title;
        /// <summary>
        /// The title of the home item
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _subTitle;
        /// <summary>
        /// The subtitle of the home item
        /// </summary>
        public string SubTitle
        {
            set { _subTitle = value; }
        }
        /// <summary>
        /// _pubDate backs Date, which is parsed on every read with ParseExact, the invariant
        /// culture and the pattern "ddd, dd MMM yyyy HH:mm:ss zzz". Text that does not match
        /// exactly throws FormatException, and null throws ArgumentNullException.
        /// </summary>
        private string _pubDate;
        /// <summary>
        /// The publication date of the home item for display purposes
        /// </summary>
        public string PubDate
        {
            set { _pubDate = value; }
        }
        private string _author;
        /// <summary>
        /// The author of the home item, this value can be null
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }
        /// <summary>
        /// _template backs TypeId, which is just its decimal text, so 2 gives "2".
        /// </summary>
        private int _template;
        /// <summary>
        /// Template for UI/UX purposes, isn't used for now
        /// </summary>
        public int Template
        {
            get { return _template; }
            set { _template = value; }
        }
        private int _subscription;
        /// <summary>
        /// If the home item required a subscription to access the content, equal to -1 if subscription required
        /// </summary>
        public int Subscription
        {
            get { return _subscription; }
            set { _subscription = value; }
        }
        private string _link;
        /// <summary>
        /// The link of the home item
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
        private string _originalLink;
        /// <summary>
        /// The original link of the home item
        /// </summary>
        public string OriginalLink
        {
            set { _originalLink = value; }
        }
        private string _mobileLink;
        /// <summary>
        /// The mobile link of the home item
        /// </summary>
        public string MobileLink
        {
            get { return _mobileLink; }
            set { _mobileLink = value; }
        }
        private string _comments;
        /// <summary>
        /// The comments of the home item, always empty
        /// </summary>
        public string Comments
        {
            set { _comments = value; }
        }
        private string _guid;
        /// <summary>
        /// The guid of the home item
        /// </summary>
        public string Guid
        {
            set { _guid = value; }
        }
        private string _category;
        /// <summary>
        /// The category of the home item
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        private int _location;
        /// <summary>
        /// The location of the home item
        /// </summary>
        public int Location
        {
            set { _location = value; }
        }
        private string _description;
        /// <summary>
        /// The description of the home item
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Formats the title base on the length, for display purposes 
        /// </summary>
        public string TitleFormated { get => _title.Length < 80 ? _title : _title.Substring(0, 80) + "..."; }
        /// <summary>
        /// Convert an date format string in a DateTime
        /// </summary>
        public DateTime Date { get => DateTime.ParseExact(_pubDate, "ddd, dd MMM yyyy HH:mm:ss zzz", System.Globalization.DateTimeFormatInfo.InvariantInfo); }
        /// <summary>
        /// Each home item has custom lines based on the category 
        /// </summary>
        public List<CustomLineModel> CustomLines { get; }
        /// <summary>
        /// The template as the text the template selector switches on
        /// </summary>
        public string TypeId => _template.ToString();
    }
}
