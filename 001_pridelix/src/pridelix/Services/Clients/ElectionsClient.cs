using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;

namespace pridelix.Services.Clients
{
    public class ElectionsClient : IElectionsClient
    {
        readonly IElectionApi ElectionApi;

        public ElectionsClient()
        {
            var handler = new ElectionsHttpHandler();
            ElectionApi = RestService.For<IElectionApi>(new HttpClient(handler) { BaseAddress = new Uri("https://api.example") }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }
    }
}
