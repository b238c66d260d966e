using System.Collections.Generic;

namespace pridelix.Models.LatestNews
{
    /// <summary>
    /// The latest news group model used for the grouping functions of a list view
    /// </summary>
    public class LatestNewsGroupModel : List<LatestNewModel>
    {
        private string _category;
        /// <summary>
        /// The category of the latest new group
        /// </summary>
        public string Category { get => _category; private set => _category = value; }
        /// <summary>
        /// Setting the category and the related latest news to the category
        /// </summary>
        /// <param name="cateory">The category name</param>
        /// <param name="latestNew">The latest news</param>
        public LatestNewsGroupModel(string cateory, List<LatestNewModel> latestNew) : base(latestNew)
        {
            // Category can only be set here. The base constructor copied the news items, so
            // changing the passed list later leaves this group unchanged.
            Category = cateory;
        }
    }
}
