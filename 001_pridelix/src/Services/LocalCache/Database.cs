using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.Crosswords;
using pridelix.Util.Constants;
using SQLite;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace pridelix.Services.LocalCache
{
    public class Database : IDatabaseService
    {
        private readonly SQLiteAsyncConnection _database;

        private string _path;

        private Task _tablesCreated;

        public Database()
        {
            _path = System.IO.Path.Combine(FileSystem.AppDataDirectory, DatabaseConstants.DatabasePath);

            _database = new SQLiteAsyncConnection(_path);

            CreateTables();
        }

        void CreateTables()
        {
            _tablesCreated = _database.CreateTableAsync<CrosswordCacheModel>();
        }

        public void DeteleDatabase()
        {
            var db = new SQLiteConnection(_path);

            db.DeleteAll<CrosswordCacheModel>();
        }

        // Inserts the item, or replaces the row with its primary key.
        public async Task<int> SaveItemAsync<T>(T item) where T : new()
        {
            await _tablesCreated;
            return await _database.InsertOrReplaceAsync(item);
        }

        public async Task<int> DeleteItemAsync<T>(T item) where T : new()
        {
            await _tablesCreated;
            return await _database.DeleteAsync(item);
        }

        public async Task<T> GetItemAsync<T>(object id) where T : new()
        {
            await _tablesCreated;
            return await _database.FindAsync<T>(id);
        }
    }
}
