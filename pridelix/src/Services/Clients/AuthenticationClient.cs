/*
 * Wraps a Refit-generated IAuthenticationApi and forwards login and web-sync requests to it
 * unchanged, handing back the response tasks as they are.
 */
using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using Refit;
using pridelix.DTOs.Common;
using pridelix.Helpers.Settings;
using System.Threading.Tasks;

namespace pridelix.Services.Clients
{
    public class AuthenticationClient : IAuthenticationClient
    {
        readonly IAuthenticationApi _authenticationApi;

        public AuthenticationClient()
        {
            // Built from the base address alone, with no custom message handler, and with
            // System.Text.Json reading and writing the bodies.
            _authenticationApi = RestService.For<IAuthenticationApi>(ConfigurationSettings.ApiBaseUrl, new RefitSettings(new SystemTextJsonContentSerializer()));
        }

        public Task<LoginResponse> LoginAsync(LoginRequest request) => _authenticationApi.LoginAsync(request);

        public Task<Message> SyncWithWebAsync(SyncWithWebRequest request) => _authenticationApi.SyncWithWebAsync(request);
    }
}
