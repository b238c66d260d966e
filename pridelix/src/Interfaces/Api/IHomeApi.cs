/*
 * Refit contract for the home feed. The response is read through the generic rss envelope, so the
 * home items sit under Rss.Item.
 */
using System;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Base;
using pridelix.DTOs.Home;

namespace pridelix.Interfaces.Api
{

    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IHomeApi
    {
        [Get("/json/mobile/homepage/home.js")]
        Task<BaseDTO<HomeItemDTO>> GetHomeAsync();
    }
}
