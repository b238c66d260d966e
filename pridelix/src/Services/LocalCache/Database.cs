using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.Crosswords;
using pridelix.Util.Constants;
using SQLite;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace pridelix.Services.LocalCache
{
    public class Database : IDatabaseService
    {
        private readonly SQLiteAsyncConnection _database;

        private string _path;

        /// <summary>
        /// Started in the constructor, which cannot await it, and awaited inside InOrder so that no
        /// read or write runs before the table exists.
        /// </summary>
        private Task _tablesCreated;

        private readonly SemaphoreSlim _order = new SemaphoreSlim(1, 1);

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

        /// <summary>
        /// Empties the crossword cache table through a separate synchronous connection that
        /// bypasses the InOrder queue; the file and the table remain.
        /// </summary>
        public void DeteleDatabase()
        {
            using var db = new SQLiteConnection(_path);

            db.DeleteAll<CrosswordCacheModel>();
        }

        // Inserts the item, or replaces the row with its primary key.
        public Task<int> SaveItemAsync<T>(T item) where T : new() => InOrder(() => _database.InsertOrReplaceAsync(item));

        public Task<int> DeleteItemAsync<T>(T item) where T : new() => InOrder(() => _database.DeleteAsync(item));

        public Task<T> GetItemAsync<T>(object id) where T : new() => InOrder(() => _database.FindAsync<T>(id));

        // One operation at a time, in the order they were asked for: a read asked for after a save reads what it saved
        // (the crosswords landing reads the progress that the crossword page saves as it is left).
        async Task<TResult> InOrder<TResult>(Func<Task<TResult>> operation)
        {
            await _order.WaitAsync();
            try
            {
                // If table creation failed, this await rethrows that failure for every later
                // operation.
                await _tablesCreated;
                return await operation();
            }
            finally
            {
                _order.Release();
            }
        }
    }
}
