/*
 * Fetches the popular content as one root model. LoadOffline synchronously turns a given root
 * model into its list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Models.Popular;

namespace pridelix.Interfaces.Services.Popular
{
    public interface IPopularService
    {
        Task<RootPopularModel> FetchPopularAsync(CancellationToken token = default);

        List<PopularModel> LoadOffline(RootPopularModel rootPopularModel);
    }
}
