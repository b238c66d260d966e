/*
 * Refit contract for the popular feed. Its JSON root is an array of RootPopularDto, sent with
 * no-cache headers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Popular;

namespace pridelix.Interfaces.Api
{

    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IPopularApi
    {
        [Get("/json/mobile/popular/popular.js")]
        Task<List<RootPopularDto>> GetPopularAsync();
    }
}
