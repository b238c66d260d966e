/*
 * Fetches one crossword by date, and the list of crosswords for the landing page. Both go through
 * a Refit client whose HttpClient sends every request through DALDEFENGraphQLHttpHandler.
 */
using pridelix.DTOs.Crosswords;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using static pridelix.Helpers.Constants;
using pridelix.Helpers.Settings;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class CrosswordsClient : ICrosswordsClient
    {
        private readonly ICrosswordsApi _crosswordsApi;

        public CrosswordsClient()
        {
            // The handler becomes the HttpClient's pipeline, so each ICrosswordsApi call passes
            // through it on the way to the base URL.
            var handler = new DALDEFENGraphQLHttpHandler();
            _crosswordsApi = RestService.For<ICrosswordsApi>(new HttpClient(handler) { BaseAddress = new Uri(ConfigurationSettings.ApiBaseUrl) }, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        /// <summary>
        /// The date string is passed to the API as given; no format is checked here.
        /// </summary>
        public Task<CrosswordDto> GetCrosswordsAsync(string date, CancellationToken token = default) => _crosswordsApi.GetCurrentCrosswordAsync(date);

        public Task<IEnumerable<CrosswordIndexDto>> GetCrosswordsIndexAsync(CancellationToken token = default) => _crosswordsApi.GetLandingPageCrosswordsAsync();
    }
}
