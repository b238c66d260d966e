/*
 * Fetches the menu as a list of MenuDto through a Refit IMenuApi. Its HttpClient passes requests
 * through MenuHttpHandler, and the task is handed back without being awaited.
 */
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using pridelix.DTOs.Common;
using pridelix.Helpers.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class MenuClient : IMenuClient
    {
        readonly IMenuApi MenuApi;

        public MenuClient()
        {
            var handler = new MenuHttpHandler();
            MenuApi = RestService.For<IMenuApi>(new HttpClient(handler) { BaseAddress = new Uri(ConfigurationSettings.ApiBaseUrl) }, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        public Task<List<MenuDto>> FetchMenu() => MenuApi.GetMenuAsync();
    }
}
