using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.LocalCache
{
    // The app's SQLite database (implemented by Database).
    public interface IDatabaseService
    {
        /// <summary>
        /// T needs a parameterless constructor so that rows can be built into new objects.
        /// </summary>
        Task<int> SaveItemAsync<T>(T item) where T : new();

        Task<int> DeleteItemAsync<T>(T item) where T : new();

        // The row with this primary key, or null.
        Task<T> GetItemAsync<T>(object id) where T : new();
    }
}
