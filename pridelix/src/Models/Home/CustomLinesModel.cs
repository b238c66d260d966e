using Xamarin.Forms;

namespace pridelix.Models.Home
{
    /// <summary>
    /// Model for the custom lines to show near the main image and title of a home item content
    /// </summary>
    public class CustomLineModel
    {
        /// <summary>
        /// A plain holder without change notification; values set after binding do not refresh the
        /// view by themselves.
        /// </summary>
        private string _title;
        /// <summary>
        /// The title of the custom line
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// Stored as given; nothing here checks the link.
        /// </summary>
        private string _link;
        /// <summary>
        /// The link of the custom line
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
        private Color _color;
        /// <summary>
        /// The color of the custom line
        /// </summary>
        public Xamarin.Forms.Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
}
