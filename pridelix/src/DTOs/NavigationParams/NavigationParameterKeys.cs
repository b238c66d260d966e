namespace pridelix.DTOs.NavigationParams
{
    // Navigation parameter names shared by a sender and its receiver (the web view page reads "Url" and "Title").
    public static class NavigationParameterKeys
    {
        /// <summary>
        /// Only the string values matter: PageTitle is sent as "Title", so a receiver must read
        /// "Title".
        /// </summary>
        public const string PollId = "PollId";
        public const string CorrectWidth = "CorrectWidth";
        public const string Url = "Url";
        public const string PageTitle = "Title";
        public const string QuickLinks = "QuickLinks";
    }
}
