namespace pridelix.Models.Popular
{
    /// <summary>
    /// Popular posts over two windows, the last 24 hours and the last 7 days. Either list stays
    /// null if it was never set.
    /// </summary>
    public class RootPopularModel
    {
        /// <summary>
        /// Gets or sets the response.
        /// </summary>
        /// <value>The response.</value>
        public PopularListModel Last24Hours
        {
            get => _last24Hours;
            set => _last24Hours = value;
        }

        /// <summary>
        /// Gets or sets the response.
        /// </summary>
        /// <value>The response.</value>
        public PopularListModel Last7Days
        {
            get => _last7Days;
            set => _last7Days = value;
        }

        #region Attributes

        private PopularListModel _last24Hours;
        private PopularListModel _last7Days;

        #endregion
    }
}
