/*
 * Fetches the latest news items wrapped in the shared base DTO.
 */
using pridelix.DTOs.Base;
using pridelix.DTOs.LatestNews;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface ILatestNewsClient
    {
        Task<BaseDTO<LatestNewDTO>> FetchLatestNews();
    }
}
