namespace pridelix.Helpers.Common
{
    /// <summary>
    /// For example, 25 polls show as 10, then 20, then 25 rows.
    /// </summary>
    public static class BaseConstants
    {
        // Rows of a race's poll table shown at first and added by each "load more".
        public const int TotalPollsShownPerPage = 10;
    }
}
