using pridelix.Interfaces.Api;
using pridelix.Interfaces.Services.Clients;
using Refit;

namespace pridelix.Services.Clients
{
    public class PopularClient : IPopularClient
    {
        readonly IPopularApi PopularApi;

        public PopularClient()
        {
            PopularApi = RestService.For<IPopularApi>("https://api.example", new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }
    }
}
