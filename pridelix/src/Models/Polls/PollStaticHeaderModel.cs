/*
 * A BasePollModel row for the poll list that carries only a title string.
 */
namespace pridelix.Models.Polls
{
    public class PollStaticHeaderModel: BasePollModel
    {
        #region Private variable
        private string _title;
        #endregion

        #region Property for public variable
        public string Title { get => _title; set => _title = value; }
        #endregion
    }
}
