/*
 * Gives the home feed as a list of app models; the token can cancel the fetch.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Models.Home;

namespace pridelix.Interfaces.Services.Home
{
    public interface IHomeService
    {
        Task<List<HomeItemModel>> FetchHomeItemsAsync(CancellationToken token = default);
    }
}
