using pridelix.DTOs.Crosswords;
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using static pridelix.Helpers.Constants;

namespace pridelix.Services.Clients
{
    public class CrosswordsClient : ICrosswordsClient
    {
        private readonly ICrosswordsApi _crosswordsApi;

        public CrosswordsClient()
        {
            var DALDEFENGraphQLHttpHandler = new DALDEFENGraphQLHttpHandler();
            _crosswordsApi = RestService.For<ICrosswordsApi>(new HttpClient(DALDEFENGraphQLHttpHandler) { BaseAddress = new Uri("https://api.example") }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }
    }
}
