/*
 * Carries layout and styling settings for one column of a poll details view, using Xamarin.Forms
 * types for colour, alignment, text decoration and bounds, together with the PollDetailsModel the
 * column refers to. Only Title can be read back; every other value is taken through a setter and
 * kept in its field.
 */
using Xamarin.Forms;

namespace pridelix.Models.Polls
{
    public class PoolDetailsColumn
    {
        #region Private variable for property

        private string _title;
        private int _columnPosition;
        private double _ratationxy;
        private double _ratation;
        private double _translationx;
        private Color _color;
        private PollDetailsModel _pollDetails;
        private TextAlignment _horizontalTextAlignment;
        private Rectangle _layoutBounds;
        private TextDecorations _textDecoration;
        private bool _isDataInRcpavg;
        private string _dataLink;
        #endregion

        #region Public variable for property

        public string Title { get => _title; set => _title = value; }
        public int ColumnPosition { set => _columnPosition = value; }
        public Color Color { set => _color = value; }
        public double RatationXY { set => _ratationxy = value; }
        public double Ratation { set => _ratation = value; }
        public double TranslationX { set => _translationx = value; }
        /// <summary>
        /// Keeps a reference to the given model, so later changes made to that same
        /// PollDetailsModel object are visible through this field.
        /// </summary>
        public PollDetailsModel PollDetails { set => _pollDetails = value; }
        public TextAlignment HorizontalTextAlignment { set => _horizontalTextAlignment = value; }
        public Rectangle LayoutBounds { set => _layoutBounds = value; }
        public TextDecorations TextDecoration { set => _textDecoration = value; }
        /// <summary>
        /// Holds a copy of the flag as of assignment; it does not follow later changes to any
        /// PollDetailsModel.
        /// </summary>
        public bool IsDataInRcpavg { set => _isDataInRcpavg = value; }
        public string DataLink { set => _dataLink = value; }

        #endregion
    }
}
