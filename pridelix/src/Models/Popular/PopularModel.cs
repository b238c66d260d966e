using pridelix.DTOs.Common;
using pridelix.Models.Base;

namespace pridelix.Models.Popular
{
    /// <summary>
    /// One popular post. Its author is exposed only through the possessive AuthorFormatted.
    /// </summary>
    public class PopularModel : BaseModel
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get => _title;
            set => _title = value;
        }

        /// <summary>
        /// Gets or sets the pub date.
        /// </summary>
        /// <value>The pub date.</value>
        public string PubDate
        {
            get => _pubDate;
            set => _pubDate = value;
        }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author
        {
            // Write-only; read back only through AuthorFormatted.
            set => _author = value;
        }

        /// <summary>
        /// Gets the author formatted.
        /// </summary>
        /// <value>The author formatted.</value>
        public string AuthorFormatted
        {
            // Possessive form of Author. A trailing lowercase 's' gets only an apostrophe
            // ("editors" gives "editors'"); anything else gets "'s" ("staff" gives "staff's").
            get
            {
                // A null, empty or whitespace-only Author yields an empty string.
                if (!string.IsNullOrWhiteSpace(_author))
                {
                    // Ordinal, case-sensitive check, so a trailing capital "S" still gets "'s".
                    if (_author.EndsWith('s'))
                    {
                        return $"{_author}'";
                    }

                    return $"{_author}'s";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Gets or sets the link.
        /// </summary>
        /// <value>The link.</value>
        public string Link
        {
            get => _link;
            set => _link = value;
        }

        /// <summary>
        /// Gets or sets the original link.
        /// </summary>
        /// <value>The original link.</value>
        public string OriginalLink
        {
            // OriginalLink, Guid and CategoryLink can only be set; no getter here exposes them.
            set => _originalLink = value;
        }

        /// <summary>
        /// Gets or sets the mobile link.
        /// </summary>
        /// <value>The mobile link.</value>
        public string MobileLink
        {
            get => _mobileLink;
            set => _mobileLink = value;
        }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public string Guid
        {
            set => _guid = value;
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public string Category
        {
            get => _category;
            set => _category = value;
        }

        /// <summary>
        /// Gets or sets the category link.
        /// </summary>
        /// <value>The category link.</value>
        public string CategoryLink
        {
            set => _categoryLink = value;
        }

        /// <summary>
        /// Gets or sets the media.
        /// </summary>
        /// <value>The media.</value>
        public MediaDTO Media
        {
            get => _media;
            set => _media = value;
        }

        /// <summary>
        /// The section of the popular data the post is listed under.
        /// </summary>
        public string Placement { get; set; }

        #region Attributes

        private string _title;
        private string _pubDate;
        private string _author;
        private string _description;
        private string _link;
        private string _originalLink;
        private string _mobileLink;
        private string _guid;
        private string _category;
        private string _categoryLink;
        private MediaDTO _media;

        #endregion
    }
}
