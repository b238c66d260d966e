/*
 * Fetches the popular list through a Refit IPopularApi built straight from the base URL, with no
 * custom handler, and returns the API task as it is.
 */
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using Refit;
using pridelix.DTOs.Popular;
using pridelix.Helpers.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class PopularClient : IPopularClient
    {
        readonly IPopularApi PopularApi;

        public PopularClient()
        {
            PopularApi = RestService.For<IPopularApi>(ConfigurationSettings.ApiBaseUrl, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        public Task<List<RootPopularDto>> FetchPopular() => PopularApi.GetPopularAsync();
    }
}
