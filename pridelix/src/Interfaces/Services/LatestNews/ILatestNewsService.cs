/*
 * Gives the latest news as a list of app models; the fetch is cancellable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Models.LatestNews;

namespace pridelix.Interfaces.Services.LatestNews
{
    public interface ILatestNewsService
    {
        Task<List<LatestNewModel>> FetchLatestNewsAsync(CancellationToken token = default);
    }
}
