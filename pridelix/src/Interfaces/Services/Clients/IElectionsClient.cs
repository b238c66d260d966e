/*
 * Fetches the elections data from the server, cancellable through the optional token.
 */
using pridelix.DTOs.Elections;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IElectionsClient
    {
        Task<ElectionsDto> GetElectionsAsync(CancellationToken token = default);
    }
}
