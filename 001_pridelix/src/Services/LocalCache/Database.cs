using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.DatabaseItems;
using pridelix.Util.Constants;
using SQLite;
using Xamarin.Essentials;

namespace pridelix.Services.LocalCache
{
    public class Database : IDatabaseService
    {
        private readonly SQLiteAsyncConnection _database;

        private string _path;

        public Database()
        {
            _path = System.IO.Path.Combine(FileSystem.AppDataDirectory, DatabaseConstants.DatabasePath);

            _database = new SQLiteAsyncConnection(_path);

            CreateTables();
        }

        void CreateTables()
        {
            _database.CreateTableAsync<Bookmark>();
            _database.CreateTableAsync<CategoryBookmark>();
        }

        public void DeteleDatabase()
        {
            var db = new SQLiteConnection(_path);

            db.DeleteAll<Bookmark>();
        }
    }
}
