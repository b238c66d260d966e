/*
 * Gives the election results as a list of strings, with optional cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Elections
{
    public interface IElectionService
    {
        Task<List<string>> GetResultsAsync(CancellationToken token = default);
    }
}
