/*
 * Fetches the home screen items wrapped in the shared base DTO.
 */
using pridelix.DTOs.Base;
using pridelix.DTOs.Home;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IHomeClient
    {
        Task<BaseDTO<HomeItemDTO>> GetHomeAsync();
    }
}
