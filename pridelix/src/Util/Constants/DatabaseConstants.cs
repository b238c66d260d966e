namespace pridelix.Util.Constants
{
    /// <summary>
    /// Renaming this file makes SQLite open a new, empty database; the old file stays on disk.
    /// </summary>
    public static class DatabaseConstants
    {
        // The app's SQLite file, under FileSystem.AppDataDirectory.
        public const string DatabasePath = "pridelix.db3";
    }
}
