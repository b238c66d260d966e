using System.Collections.Generic;

namespace pridelix.Models.Home
{
    /// <summary>
    /// The home item group model used for the grouping functions of an list view
    /// </summary>
    public class HomeItemsGroupModel : List<HomeItemModel>
    {
        private string _category;
        /// <summary>
        /// The group name of the home item group
        /// </summary>
        public string Category { get => _category; private set => _category = value; }
        /// <summary>
        /// Setting the category and the related home items to the group name
        /// </summary>
        /// <param name="cateory">The group name</param>
        /// <param name="homteItems">The home items</param>
        public HomeItemsGroupModel(string cateory, List<HomeItemModel> homteItems) : base(homteItems)
        {
            // The base constructor has already copied the items, so later edits to the passed list
            // don't change the group; a null list throws before this line.
            Category = cateory;
        }
    }
}
