using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;

namespace pridelix.Services.Clients
{
    public class MenuClient : IMenuClient
    {
        readonly IMenuApi MenuApi;

        public MenuClient()
        {
            var handler = new MenuHttpHandler();
            MenuApi = RestService.For<IMenuApi>(new HttpClient(handler) { BaseAddress = new Uri("https://api.example") }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }
    }
}
