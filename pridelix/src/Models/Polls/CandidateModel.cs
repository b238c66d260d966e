namespace pridelix.Models.Polls
{
    /// <summary>
    /// A plain holder: every value is kept as the text received, with no parsing and no change
    /// notification. Only Name, Value and CandidateColor can be read back; the other setters are
    /// write-only.
    /// </summary>
    public class CandidateModel
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set => _name = value;
        }

        /// <summary>
        /// Gets or sets the affiliation.
        /// </summary>
        /// <value>The affiliation.</value>
        public string Affiliation
        {
            // Affiliation and CandidateAffiliation are separate fields; setting one does not
            // change the other.
            set => _affiliation = value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            // Numeric results stay text here, so sorting or arithmetic needs parsing first. An
            // empty or null value passes through unchanged.
            get { return _value; }
            set => _value = value;
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status
        {
            set => _status = value;
        }

        /// <summary>
        /// Gets or sets the name of the candidate last.
        /// </summary>
        /// <value>The name of the candidate last.</value>
        public string CandidateLastName
        {
            // Stored separately from Name; nothing here builds Name from the first, middle and
            // last names.
            set => _candidateLastName = value;
        }

        /// <summary>
        /// Gets or sets the name of the candidate first.
        /// </summary>
        /// <value>The name of the candidate first.</value>
        public string CandidateFirstName
        {
            set => _candidateFirstName = value;
        }

        /// <summary>
        /// Gets or sets the name of the candidate middle.
        /// </summary>
        /// <value>The name of the candidate middle.</value>
        public string CandidateMiddleName
        {
            set => _candidateMiddleName = value;
        }

        /// <summary>
        /// Gets or sets the name of the candidate abbr.
        /// </summary>
        /// <value>The name of the candidate abbr.</value>
        public string CandidateAbbrName
        {
            set => _candidateAbbrName = value;
        }

        /// <summary>
        /// Gets or sets the candidate affiliation.
        /// </summary>
        /// <value>The candidate affiliation.</value>
        public string CandidateAffiliation
        {
            set => _candidateAffiliation = value;
        }

        /// <summary>
        /// Gets or sets the candidate incumbent.
        /// </summary>
        /// <value>The candidate incumbent.</value>
        public string CandidateIncumbent
        {
            set => _candidateIncumbent = value;
        }

        /// <summary>
        /// Gets or sets the candidate order.
        /// </summary>
        /// <value>The candidate order.</value>
        public string CandidateOrder
        {
            // Kept as text, so ordering by it compares strings unless it is parsed first: "10"
            // sorts before "9".
            set => _candidateOrder = value;
        }

        /// <summary>
        /// Gets or sets the color of the candidate.
        /// </summary>
        /// <value>The color of the candidate.</value>
        public string CandidateColor
        {
            // Kept as text; this class neither parses nor checks the color format.
            get { return _candidateColor; }
            set => _candidateColor = value;
        }

        /// <summary>
        /// Gets or sets the candidate data value.
        /// </summary>
        /// <value>The candidate data value.</value>
        public string CandidateDataValue
        {
            set => _candidateDataValue = value;
        }

        /// <summary>
        /// Gets or sets the candidate image.
        /// </summary>
        /// <value>The candidate image.</value>
        public object CandidateImage
        {
            // Typed as object, so the image keeps whatever shape the deserializer produced.
            set => _candidateImage = value;
        }

        /// <summary>
        /// Gets or sets the candidate image show.
        /// </summary>
        /// <value>The candidate image show.</value>
        public string CandidateImageShow
        {
            set => _candidateImageShow = value;
        }

        /// <summary>
        /// Gets or sets the candidate status.
        /// </summary>
        /// <value>The candidate status.</value>
        public string CandidateStatus
        {
            set => _candidateStatus = value;
        }

        /// <summary>
        /// Gets or sets the candidate npid.
        /// </summary>
        /// <value>The candidate npid.</value>
        public string CandidateNpid
        {
            set => _candidateNpid = value;
        }

        /// <summary>
        /// Gets or sets the candidate identifier.
        /// </summary>
        /// <value>The candidate identifier.</value>
        public string CandidateId
        {
            set => _candidateId = value;
        }

        /// <summary>
        /// Gets or sets the candidate hide on tablet.
        /// </summary>
        /// <value>The candidate hide on tablet.</value>
        public string CandidateHideOnTablet
        {
            set => _candidateHideOnTablet = value;
        }

        #region Attributes

        /// <summary>
        /// The backing fields sit after the properties and all start as null until set.
        /// </summary>
        private string _name;
        private string _affiliation;
        private string _value;
        private string _status;
        private string _candidateLastName;
        private string _candidateFirstName;
        private string _candidateMiddleName;
        private string _candidateAbbrName;
        private string _candidateAffiliation;
        private string _candidateIncumbent;
        private string _candidateOrder;
        private string _candidateColor;
        private string _candidateDataValue;
        private object _candidateImage;
        private string _candidateImageShow;
        private string _candidateStatus;
        private string _candidateNpid;
        private string _candidateId;
        private string _candidateHideOnTablet;

        #endregion
    }
}
