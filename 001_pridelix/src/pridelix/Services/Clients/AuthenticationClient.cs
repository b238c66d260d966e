using pridelix.Interfaces.Api;
using pridelix.Interfaces.Api.pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using Refit;

namespace pridelix.Services.Clients
{
    public class AuthenticationClient : IAuthenticationClient
    {
        readonly IAuthenticationApi _authenticationApi;

        public AuthenticationClient()
        {
            _authenticationApi = RestService.For<IAuthenticationApi>("https://api.example", new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }
    }
}
