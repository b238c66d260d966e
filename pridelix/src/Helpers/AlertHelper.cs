namespace pridelix.Helpers
{
    // The title and body of the last push notification received (shown again as a local notification).
    public static class AlertHelper
    {
        /// <summary>
        /// Static, so each new notification overwrites the previous values.
        /// </summary>
        public static string NotificationTitle { get; set; }

        public static string NotificationBody { get; set; }
    }
}
