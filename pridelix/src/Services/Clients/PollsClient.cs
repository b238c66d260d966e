/*
 * Fetches polls, poll details, quick links, poll subtitles and today-in-history data through two
 * Refit clients of the same IPollsApi interface. PollsApi runs on an HttpClient with
 * DALDEFENHomeHtmlHttpHandler and serves every call except poll details. PollsDetailsApi is built
 * from the base URL alone and serves only GetPollDetailAsync.
 */
using pridelix.DTOs.Polls;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using pridelix.DTOs.Common;
using pridelix.Helpers.Settings;
using System.Collections.Generic;

namespace pridelix.Services.Clients
{
    public class PollsClient : IPollsClient
    {
        readonly IPollsApi PollsApi;
        /// <summary>
        /// Same interface as PollsApi but without the custom handler; only the poll detail request
        /// goes through it.
        /// </summary>
        readonly IPollsApi PollsDetailsApi;

        public PollsClient()
        {
            var DALDEFENHttpHandler = new DALDEFENHomeHtmlHttpHandler();
            PollsApi = RestService.For<IPollsApi>(new HttpClient(DALDEFENHttpHandler) { BaseAddress = new Uri(ConfigurationSettings.ApiBaseUrl) }, new RefitSettings(new SystemTextJsonContentSerializer()));
            PollsDetailsApi = RestService.For<IPollsApi>(ConfigurationSettings.ApiBaseUrl, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        public async Task<BasePollDTO> GetPollQuestionsAsync()
        {
            return await PollsApi.GetLatestPollsAsync();
        }

        public async Task<PollDetailsResponse> GetPollDetailAsync(string poolId)
        {
            // The id is forwarded unchanged to the details request of the handler-less client.
            return await PollsDetailsApi.GetPollDetailsAsync(poolId);
        }

        public Task<RootQuickLinksDto> FetchQuickLinksAsync() => PollsApi.GetQuickLinksAsync();

        public Task<List<PollUnderTitleDto>> FetchPollUnderTitlesAsync() => PollsApi.GetUnderTitlesAsync();

        public Task<RaceWithHistoryDayResponse> FetchRaceWithHistoryAsync() => PollsApi.GetRacesWithTodayInHistoryAsync();

        public Task<HistoryDayResponse> FetchHistoryDayAsync(string id) => PollsApi.GetTodayInHistoryAsync(id);
    }
}
