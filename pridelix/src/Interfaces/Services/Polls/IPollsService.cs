/*
 * Poll data as app models: details, election coverage, quick links, races with history, history
 * days and under-titles. Only the poll details call takes a token, and there it is required.
 */
using pridelix.DTOs.Common;
using pridelix.Models.Common;
using pridelix.Models.Polls;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Polls
{
    public interface IPollsService
    {
        Task<CompletePoolDetailsModel> FetchPollDetailDataAsync(string poolId, CancellationToken token);

        Task<ElectionModel> FetchElectionCoverageAsync();

        Task<RootQuickLinksModel> FetchQuickLinksAsync();

        Task<RaceWithHistoryDayModel> FetchRaceWithHistoryAsync();

        Task<HistoryDayModel> FetchHistoryDayAsync(string id);

        Task<List<PollUnderTitleModel>> FetchPollUnderTitlesAsync();
    }
}
