/*
 * Refit contract that fetches the video landing page JSON as a RootVideosDTO, with no-cache
 * headers.
 */
using System;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Videos;

namespace pridelix.Interfaces.Api
{

    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IVideoApi
    {
        [Get("/json/mobile/videos/video_landing_page.json")]
        Task<RootVideosDTO> GetVideosAsync();
    }
}
