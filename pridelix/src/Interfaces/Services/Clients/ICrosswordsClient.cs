/*
 * Fetches one crossword by its date string and the index of all crosswords. Both calls accept a
 * cancellation token.
 */
using pridelix.DTOs.Crosswords;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface ICrosswordsClient
    {
        Task<CrosswordDto> GetCrosswordsAsync(string date, CancellationToken token = default);

        Task<IEnumerable<CrosswordIndexDto>> GetCrosswordsIndexAsync(CancellationToken token = default);
    }
}
