/*
 * Refit contract that fetches the elections tab JSON in a single GET, sent with no-cache headers.
 */
using System;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Elections;

namespace pridelix.Interfaces.Api
{
    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IElectionApi
    {
        [Get("/widgets/elections_tab_ios.json")]
        Task<ElectionsDto> GetElectionsAsync();
    }
}
