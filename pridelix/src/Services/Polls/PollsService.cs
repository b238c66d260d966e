/*
 * Gives the poll screens their data. Each method makes one call on the injected polls client and
 * maps the response DTO to its model with AutoMapper. The methods share no state apart from the
 * two injected dependencies, so they can be called in any order.
 */
using AutoMapper;
using pridelix.DTOs.Base;
using pridelix.DTOs.Common;
using pridelix.DTOs.Polls;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Polls;
using pridelix.Models.Common;
using pridelix.Models.Polls;
using pridelix.Util.Constants;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Polls
{
    public class PollsService : IPollsService
    {
        private readonly IPollsClient PollsClient;
        private readonly IMapper Mapper;

        public PollsService(IPollsClient pollsClient, IMapper mapper) =>
            (PollsClient, Mapper) = (pollsClient, mapper);

        /// <summary>
        /// The poll id is passed to the client unchanged. The whole PollDetailsResponse is mapped
        /// into one CompletePoolDetailsModel.
        /// </summary>
        public async Task<CompletePoolDetailsModel> FetchPollDetailDataAsync(string poolId, CancellationToken token)
        {
            var response = await PollsClient.GetPollDetailAsync(poolId);

            return Mapper.Map<PollDetailsResponse, CompletePoolDetailsModel>(response);
        }

        public async Task<ElectionModel> FetchElectionCoverageAsync()
        {
            var response = await PollsClient.GetPollQuestionsAsync();

            // Only the Election part of the response is mapped, and the rest is dropped. If the
            // client returns null, reading Election throws a NullReferenceException before the
            // mapper runs.
            return Mapper.Map<ElectionDTO, ElectionModel>(response.Election);
        }

        public async Task<RootQuickLinksModel> FetchQuickLinksAsync()
        {
            var response = await PollsClient.FetchQuickLinksAsync();

            return Mapper.Map<RootQuickLinksDto, RootQuickLinksModel>(response);
        }

        public async Task<RaceWithHistoryDayModel> FetchRaceWithHistoryAsync()
        {
            var response = await PollsClient.FetchRaceWithHistoryAsync();

            return Mapper.Map<RaceWithHistoryDayResponse, RaceWithHistoryDayModel>(response);
        }

        /// <summary>
        /// The id selects which history day the client fetches. The result is mapped on its own,
        /// separate from the combined race-with-history call above.
        /// </summary>
        public async Task<HistoryDayModel> FetchHistoryDayAsync(string id)
        {
            var response = await PollsClient.FetchHistoryDayAsync(id);

            return Mapper.Map<HistoryDayResponse, HistoryDayModel>(response);
        }

        public async Task<List<PollUnderTitleModel>> FetchPollUnderTitlesAsync()
        {
            var response = await PollsClient.FetchPollUnderTitlesAsync();

            return Mapper.Map<List<PollUnderTitleDto>, List<PollUnderTitleModel>>(response);
        }
    }
}
