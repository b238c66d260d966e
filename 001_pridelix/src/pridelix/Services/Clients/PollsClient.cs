using pridelix.DTOs.Polls;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class PollsClient : IPollsClient
    {
        readonly IPollsApi PollsApi;
        readonly IPollsApi PollsDetailsApi;

        public PollsClient()
        {
            var DALDEFENHttpHandler = new DALDEFENHomeHtmlHttpHandler();
            PollsApi = RestService.For<IPollsApi>(new HttpClient(DALDEFENHttpHandler) { BaseAddress = new Uri("https://api.example") }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
            PollsDetailsApi = RestService.For<IPollsApi>("https://api.example", new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        public async Task<BasePollDTO> GetPollQuestionsAsync()
        {
            return await PollsApi.GetPollQuestionsAsync();
        }

        public async Task<PollDetailsResponse> GetPollDetailAsync(string poolId)
        {
            return await PollsApi.GetPollDetailAsync(poolId);
        }
    }
}
