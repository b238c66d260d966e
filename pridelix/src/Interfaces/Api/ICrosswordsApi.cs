/*
 * Refit contract for crossword data: it fetches one crossword by date, or the index shown on the
 * landing page. Both calls carry the interface's no-cache headers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Crosswords;

namespace pridelix.Interfaces.Api
{
    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface ICrosswordsApi
    {
        /// <summary>
        /// The date string is put into the path as given, so its format must match the server's
        /// file names.
        /// </summary>
        [Get("/auto-crossword/published/json/crosswords/{date}")]
        Task<CrosswordDto> GetCurrentCrosswordAsync([AliasAs("date")] string date);

        [Get("/auto-crossword/published/json/crosswords/index.json")]
        Task<IEnumerable<CrosswordIndexDto>> GetLandingPageCrosswordsAsync();
    }
}
