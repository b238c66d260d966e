/*
 * Fetches election results through a Refit IElectionApi whose HttpClient sends each request
 * through ElectionsHttpHandler. Bodies use System.Text.Json, and the result task is returned
 * unchanged for ElectionsService to check.
 */
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using pridelix.Services.HttpHandlers;
using Refit;
using System;
using System.Net.Http;
using pridelix.DTOs.Elections;
using pridelix.Helpers.Settings;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class ElectionsClient : IElectionsClient
    {
        readonly IElectionApi ElectionApi;

        public ElectionsClient()
        {
            var handler = new ElectionsHttpHandler();
            ElectionApi = RestService.For<IElectionApi>(new HttpClient(handler) { BaseAddress = new Uri(ConfigurationSettings.ApiBaseUrl) }, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        public Task<ElectionsDto> GetElectionsAsync(CancellationToken token = default) => ElectionApi.GetElectionsAsync();
    }
}
