/*
 * Gives the menu as app models. Unlike the client, this call takes a token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Models.Common;

namespace pridelix.Interfaces.Services.Menu
{
    public interface IMenuService
    {
        Task<List<MenuModel>> FetchMenuAsync(CancellationToken token = default);
    }
}
