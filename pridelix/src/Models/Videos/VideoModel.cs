using System;
using System.Collections.Generic;
using pridelix.IoC;

namespace pridelix.Models.Videos
{
    /// <summary>
    /// A playable video entry. PlayerRoute picks the player page from its embed code, link and
    /// stream URL.
    /// </summary>
    public class VideoModel
    {
        /// <summary>
        /// Gets or sets the entry identifier.
        /// </summary>
        /// <value>The entry identifier.</value>
        public string EntryId
        {
            get => _entryId;
            set => _entryId = value;
        }

        /// <summary>
        /// Gets or sets the origdate.
        /// </summary>
        /// <value>The origdate.</value>
        public string Origdate
        {
            // Raw text that Date parses with the current culture on every read. Null or unparsable
            // text makes Date DateTime.MinValue.
            set => _origDate = value;
        }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date => DateTime.TryParse(_origDate, out var date) ? date : default;

        /// <summary>
        /// Gets or sets the embedcode.
        /// </summary>
        /// <value>The embedcode.</value>
        public string Embedcode
        {
            get => _embedCode;
            set => _embedCode = value;
        }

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
        /// Gets or sets the short title.
        /// </summary>
        /// <value>The short title.</value>
        public string ShortTitle
        {
            get => _shortTitle;
            set => _shortTitle = value;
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
        /// Gets or sets the site.
        /// </summary>
        /// <value>The site.</value>
        public string Site
        {
            // Site, JwAssetId, ShowName and AuthorInfo can only be set; no getter here exposes
            // them.
            set => _site = value;
        }

        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        /// <value>The image URL.</value>
        public string ImageUrl
        {
            get => _imageUrl;
            set => _imageUrl = value;
        }

        /// <summary>
        /// Gets or sets the jw asset identifier.
        /// </summary>
        /// <value>The jw asset identifier.</value>
        public string JwAssetId
        {
            set => _jwAssetId = value;
        }

        /// <summary>
        /// Gets or sets the jw stream URL.
        /// </summary>
        /// <value>The jw stream URL.</value>
        public string JwStreamUrl
        {
            get => _jwStreamUrl;
            set => _jwStreamUrl = value;
        }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author
        {
            // Write-only; read back only through AuthorNickname.
            set => _author = value;
        }

        /// <summary>
        /// Gets or sets the name of the show.
        /// </summary>
        /// <value>The name of the show.</value>
        public string ShowName
        {
            set => _showName = value;
        }

        /// <summary>
        /// Gets or sets the author information.
        /// </summary>
        /// <value>The author information.</value>
        public AuthorInfoModel AuthorInfo
        {
            set => _authorInfo = value;
        }

        /// <summary>
        /// Gets the name of the author nickname.
        /// </summary>
        /// <value>The name of the author nickname.</value>
        public string AuthorNickname
        {
            get
            {
                // A null, empty or whitespace-only author gives an empty string rather than
                // throwing on the index below.
                if (string.IsNullOrWhiteSpace(_author))
                {
                    return string.Empty;
                }

                // Upper-cases only the first character with the current culture, e.g. "staff"
                // gives "Staff". The rest is kept, and a leading space stays as is.
                return char.ToUpper(_author[0]) + _author.Substring(1);
            }
        }

        /// <summary>
        /// Gets or sets the related.
        /// </summary>
        /// <value>The related.</value>
        public List<RelatedVideoModel> Related
        {
            get => _related;
            set => _related = value;
        }

        /// <summary>
        /// Gets the route of the player page that fits the video: YouTube, a stream, or an embed code.
        /// </summary>
        public string PlayerRoute
        {
            get
            {
                // Case-sensitive substring match; null text never counts as YouTube.
                static bool IsYoutube(string text) => text != null && (text.Contains("youtube.com") || text.Contains("youtu.be"));
                // YouTube is checked first, in embed code then link, so it wins even when a stream
                // URL is set.
                if (IsYoutube(_embedCode) || IsYoutube(_link))
                {
                    return NavigationRoutes.YoutubePage;
                }

                // A null or empty stream URL falls back to the embed code page; otherwise the
                // remote stream page is used.
                return string.IsNullOrEmpty(_jwStreamUrl) ? NavigationRoutes.EmbedcodePage : NavigationRoutes.RemoteVideoPage;
            }
        }

        #region Attributes

        private string _entryId;
        private string _origDate;
        private string _embedCode;
        private string _title;
        private string _shortTitle;
        private string _description;
        private string _link;
        private string _site;
        private string _imageUrl;
        private string _jwAssetId;
        private string _jwStreamUrl;
        private string _author;
        private string _showName;
        private AuthorInfoModel _authorInfo;
        private List<RelatedVideoModel> _related;
        #endregion
    }
}
