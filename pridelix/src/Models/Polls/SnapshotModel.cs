namespace pridelix.Models.Polls
{
    /// <summary>
    /// Snapshot model to represent the question, title and id of a poll
    /// </summary>
    public class SnapshotModel
    {
        /// <summary>
        /// Backing fields sit beside properties other than their own, so match them by name, not by
        /// position.
        /// </summary>
        private string _snapshotContent;
        /// <summary>
        /// The snapshotId of the poll
        /// </summary>
        public string SnapshotId 
        { 
            // Write-only; no getter exposes the id.
            set { _snapshotId = value; }
        }
        private string _snapshotTitle;
        /// <summary>
        /// The question of the poll
        /// </summary>
        public string SnapshotContent 
        { 
            get { return _snapshotContent; }
            set { _snapshotContent = value; }
        }
        private string _snapshotId;
        /// <summary>
        /// The title of the poll
        /// </summary>
        public string SnapshotTitle 
        { 
            get { return _snapshotTitle; }
            set { _snapshotTitle = value; }
        }
    }
}
