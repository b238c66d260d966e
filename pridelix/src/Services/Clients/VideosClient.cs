/*
 * Fetches the videos root through a Refit IVideoApi built from the base URL with System.Text.Json
 * bodies and no custom handler. GetVideoAsync awaits the call and returns its result.
 */
using pridelix.DTOs.Videos;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using System.Threading.Tasks;
using pridelix.Helpers.Settings;

namespace pridelix.Services.Clients
{
    public class VideosClient : IVideosClient
    {
        readonly IVideoApi VideoApi;

        public VideosClient()
        {
            VideoApi = Refit.RestService.For<IVideoApi>(ConfigurationSettings.ApiBaseUrl, new Refit.RefitSettings(new Refit.SystemTextJsonContentSerializer()));
        }

        public async Task<RootVideosDTO> GetVideoAsync()
        {
            return await VideoApi.GetVideosAsync();
        }
    }
}
