/*
 * Fetches the home page content as a BaseDTO of HomeItemDTO. It uses a Refit IHomeApi whose
 * HttpClient passes each request through DALDEFENHomeHtmlHttpHandler.
 */
using pridelix.DTOs.Base;
using pridelix.DTOs.Home;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using pridelix.Helpers.Settings;

namespace pridelix.Services.Clients
{
    public class HomeClient : IHomeClient
    {
        readonly IHomeApi HomeApi;

        public HomeClient()
        {
            // PollsClient uses this same handler type for its main polls API.
            DALDEFENHomeHtmlHttpHandler DALDEFENHttpHandler = new();
            HomeApi = RestService.For<IHomeApi>(new HttpClient(DALDEFENHttpHandler) { BaseAddress = new Uri(ConfigurationSettings.ApiBaseUrl) }, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        public async Task<BaseDTO<HomeItemDTO>> GetHomeAsync()
        {
            return await HomeApi.GetHomeAsync();
        }
    }
}
