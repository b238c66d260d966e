/*
 * Server calls for poll data: questions, one poll's details by id, quick links, under-titles,
 * races with history and one history day by id. None of them takes a token.
 */
using pridelix.DTOs.Common;
using pridelix.DTOs.Polls;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IPollsClient
    {
        Task<BasePollDTO> GetPollQuestionsAsync();

        Task<PollDetailsResponse> GetPollDetailAsync(string poolId);

        Task<RootQuickLinksDto> FetchQuickLinksAsync();

        Task<List<PollUnderTitleDto>> FetchPollUnderTitlesAsync();

        Task<RaceWithHistoryDayResponse> FetchRaceWithHistoryAsync();

        Task<HistoryDayResponse> FetchHistoryDayAsync(string id);
    }
}
