/*
 * Wraps a single CompletePoolDetailsModel behind a set-only Root property, giving the details data
 * an outer object.
 */
namespace pridelix.Models.Polls
{
    public class RootPoolDetailsModel
    {
        #region Private variable for property
        private CompletePoolDetailsModel _root;
        #endregion

        #region Public variable for property
        public CompletePoolDetailsModel Root { set => _root = value; }
        #endregion
    }
}
