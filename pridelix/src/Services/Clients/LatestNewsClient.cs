/*
 * Fetches the latest news list through a Refit ILatestNewsApi. Its HttpClient routes requests
 * through LatestNewsHttpHandler and reads bodies with System.Text.Json.
 */
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using pridelix.DTOs.Base;
using pridelix.DTOs.LatestNews;
using pridelix.Helpers.Settings;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class LatestNewsClient : ILatestNewsClient
    {
        readonly ILatestNewsApi LatestNewsApi;

        public LatestNewsClient()
        {
            var handler = new LatestNewsHttpHandler();
            LatestNewsApi = RestService.For<ILatestNewsApi>(new HttpClient(handler) { BaseAddress = new Uri(ConfigurationSettings.ApiBaseUrl) }, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        /// <summary>
        /// The API task is returned directly, so a failed request surfaces only when the caller
        /// awaits it.
        /// </summary>
        public Task<BaseDTO<LatestNewDTO>> FetchLatestNews() => LatestNewsApi.GetLatestNewsAsync();
    }
}
