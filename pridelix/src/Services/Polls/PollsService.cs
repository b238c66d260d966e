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

        public async Task<CompletePoolDetailsModel> FetchPollDetailDataAsync(string poolId, CancellationToken token)
        {
            var response = await PollsClient.GetPollDetailAsync(poolId);

            var results = Mapper.Map<PollDetailsResponse, CompletePoolDetailsModel>(response);

            return results;
        }

        public async Task<ElectionModel> FetchElectionCoverageAsync()
        {
            var response = await PollsClient.GetPollQuestionsAsync();

            var results = Mapper.Map<ElectionDTO, ElectionModel>(response.Election);

            return results;
        }

        public async Task<RootQuickLinksModel> FetchQuickLinksAsync()
        {
            var response = await PollsClient.FetchQuickLinksAsync();

            var models = Mapper.Map<RootQuickLinksDto, RootQuickLinksModel>(response);

            return models;
        }

        public async Task<RaceWithHistoryDayModel> FetchRaceWithHistoryAsync()
        {
            var response = await PollsClient.FetchRaceWithHistoryAsync();

            var model = Mapper.Map<RaceWithHistoryDayResponse, RaceWithHistoryDayModel>(response);

            return model;
        }

        public async Task<HistoryDayModel> FetchHistoryDayAsync(string id)
        {
            var response = await PollsClient.FetchHistoryDayAsync(id);

            var model = Mapper.Map<HistoryDayResponse, HistoryDayModel>(response);

            return model;
        }

        public async Task<List<PollUnderTitleModel>> FetchPollUnderTitlesAsync()
        {
            var response = await PollsClient.FetchPollUnderTitlesAsync();

            var models = Mapper.Map<List<PollUnderTitleDto>, List<PollUnderTitleModel>>(response);

            return models;
        }
    }
}
