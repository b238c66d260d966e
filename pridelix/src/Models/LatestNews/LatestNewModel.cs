using pridelix.Models.Base;
using System;

namespace pridelix.Models.LatestNews
{
    /// <summary>
    /// Latest news model representing the latest news
    /// </summary>
    public class LatestNewModel : BaseModel
    {
        /// <summary>
        /// Several members are write-only: PubDate, OriginalLink, Guid, Template and Location are
        /// stored but cannot be read back.
        /// </summary>
        private string _title;
        /// <summary>
        /// The title of the latest news
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// _pubDate backs Date, parsed on every read with the invariant culture and the exact
        /// pattern "ddd, dd MMM yyyy HH:mm:ss zzz", where zzz is a numeric offset. Any mismatch
        /// throws FormatException, and null throws ArgumentNullException.
        /// </summary>
        private string _pubDate;
        /// <summary>
        /// The publication date for displaying purposes
        /// </summary>
        public string PubDate
        {
            set { _pubDate = value; }
        }
        private string _author;
        /// <summary>
        /// The author of the latest news
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }
        /// <summary>
        /// Typed as object, so the description keeps whatever shape the deserializer produced.
        /// Callers must check the type before treating it as text.
        /// </summary>
        private object _description;
        /// <summary>
        /// The description of the latest news
        /// </summary>
        public object Description
        {
            get { return _description; }
            set { _description = value; }
        }
        private string _link;
        /// <summary>
        /// The routing link to the latest news html page
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
        private string _originalLink;
        /// <summary>
        /// The original link of the latest news html page
        /// </summary>
        public string OriginalLink
        {
            set { _originalLink = value; }
        }
        private string _mobileLink;
        /// <summary>
        /// The mobile link of the latest news html page
        /// </summary>
        public string MobileLink
        {
            get { return _mobileLink; }
            set { _mobileLink = value; }
        }
        private string _guid;
        /// <summary>
        /// The guid of the latest news
        /// </summary>
        public string Guid
        {
            set { _guid = value; }
        }
        private string _category;
        /// <summary>
        /// The category of the latest news
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        private string _categoryLink;
        /// <summary>
        /// The category link of the of the latest news
        /// </summary>
        public string CategoryLink
        {
            get { return _categoryLink; }
            set { _categoryLink = value; }
        }
        private int _template;
        /// <summary>
        /// The template used for UI/UX purposes, that wasn't used for now
        /// </summary>
        public int Template
        {
            set { _template = value; }
        }
        private int _location;
        /// <summary>
        /// The location of the latest news
        /// </summary>
        public int Location
        {
            set { _location = value; }
        }
        /// <summary>
        /// Stored as given; nothing here normalizes its case or whitespace.
        /// </summary>
        private string _type;
        /// <summary>
        /// The type of the latest news, options: 1- "xml" = html page parsed from the Api, 2- other = external link
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
		/// Convert a DateTime to a formated string for displaying purposes
		/// </summary>
        public DateTime Date { get => DateTime.ParseExact(_pubDate, "ddd, dd MMM yyyy HH:mm:ss zzz", System.Globalization.DateTimeFormatInfo.InvariantInfo);  }
    }
}
