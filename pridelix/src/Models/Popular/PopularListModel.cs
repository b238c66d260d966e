using System.Collections.Generic;
using pridelix.Models.Base;

namespace pridelix.Models.Popular
{
    public class PopularListModel : BaseModel
    {
        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>The item.</value>
        public List<PopularModel> Item
        {
            get => _item;
            set => _item = value;
        }

        #region Attributes

        /// <summary>
        /// Null until set, not an empty list, so callers must check it before iterating.
        /// </summary>
        private List<PopularModel> _item;

        #endregion
    }
}
