/*
 * Fetches the videos section as one root data transfer object.
 */
using pridelix.DTOs.Videos;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IVideosClient
    {
        Task<RootVideosDTO> GetVideoAsync();
    }
}
