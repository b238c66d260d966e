/*
 * Refit contract for the poll endpoints: latest polls, quick links, under titles, one race's
 * details, and the today-in-history ids and data. The interface headers apply to every call. A
 * history lookup takes two steps: first fetch the published ids, then request the data for one id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Common;
using pridelix.DTOs.Polls;

namespace pridelix.Interfaces.Api
{

    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IPollsApi
    {
        [Get("/json/mobile/latest_polls/index.js")]
        Task<BasePollDTO> GetLatestPollsAsync();

        [Get("/json/mobile/quick_links/30.json")]
        Task<RootQuickLinksDto> GetQuickLinksAsync();

        [Get("/json/mobile/under_titles/main.json")]
        Task<List<PollUnderTitleDto>> GetUnderTitlesAsync();

        /// <summary>
        /// The C# parameter is named poolId, but AliasAs binds it to the {id} placeholder, so
        /// renaming the parameter does not change the URL.
        /// </summary>
        [Get("/json/mobile/race/{id}/race_data.json")]
        Task<PollDetailsResponse> GetPollDetailsAsync([AliasAs("id")] string poolId);

        [Get("/fast/2023/today_in_history/today_in_history_published_ids.json")]
        Task<RaceWithHistoryDayResponse> GetRacesWithTodayInHistoryAsync();

        /// <summary>
        /// The id becomes part of the file name, so a value that was not published gives a request
        /// for a file that does not exist.
        /// </summary>
        [Get("/fast/2023/today_in_history/today_in_history_data_{id}.json")]
        Task<HistoryDayResponse> GetTodayInHistoryAsync([AliasAs("id")] string id);
    }
}
