/*
 * Fetches the menu entries as a list of DTOs, without cancellation.
 */
using pridelix.DTOs.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IMenuClient
    {
        Task<List<MenuDto>> FetchMenu();
    }
}
