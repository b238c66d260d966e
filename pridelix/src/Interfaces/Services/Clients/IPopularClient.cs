/*
 * Fetches the popular content as a list of root DTOs.
 */
using pridelix.DTOs.Popular;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IPopularClient
    {
        Task<List<RootPopularDto>> FetchPopular();
    }
}
