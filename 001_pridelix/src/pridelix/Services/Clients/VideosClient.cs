using pridelix.DTOs.Videos;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class VideosClient : IVideosClient
    {
        readonly IVideoApi VideoApi;

        public VideosClient()
        {
            VideoApi = Refit.RestService.For<IVideoApi>("https://api.example", new Refit.RefitSettings(new Refit.NewtonsoftJsonContentSerializer()));
        }

        public async Task<RootVideosDTO> GetVideoAsync()
        {
            return await VideoApi.GetVideoAsync();
        }
    }
}
