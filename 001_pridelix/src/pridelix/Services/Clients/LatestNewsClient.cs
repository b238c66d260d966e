using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;

namespace pridelix.Services.Clients
{
    public class LatestNewsClient : ILatestNewsClient
    {
        readonly ILatestNewsApi LatestNewsApi;

        public LatestNewsClient()
        {
            var handler = new LatestNewsHttpHandler();
            LatestNewsApi = RestService.For<ILatestNewsApi>(new HttpClient(handler) { BaseAddress = new Uri("https://api.example") }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }
    }
}
