/*
 * Gives the videos as a list of app models; the token can cancel the fetch.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Models.Videos;

namespace pridelix.Interfaces.Services.Videos
{
    public interface IVideosService
    {
        Task<List<VideoModel>> FetchVideosAsync(CancellationToken token = default);
    }
}
