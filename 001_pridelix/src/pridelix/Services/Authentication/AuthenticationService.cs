using pridelix.DTOs.Common;
using pridelix.DTOs.Request;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Clients;
using System.Threading.Tasks;

namespace pridelix.Services.Authentication
{
    public class AuthenticationService : IAuthenticationService
    {
        public readonly IAuthenticationClient _authenticationClient;

        public AuthenticationService(IAuthenticationClient authenticationClient)
        {
            _authenticationClient = authenticationClient;
        }

        public async Task<(bool, string)> TryLoginAsync(string email, string password)
        {
            var response = await _authenticationClient.LoginAsync(new LoginRequest
            {
                Username = email,
                Password = password,
                IosReceipt = string.Empty,
                AndroidReceipt = string.Empty
            });

            return (response.IsSuccess, response.SessionKey);
        }

        public async Task<(bool, string)> TryLoginByTransactionIdAsync(string email, string password, string transactionId)
        {
            var response = await _authenticationClient.LoginTransactionIdAsync(new LoginRequestByTransactionId
            {
                Username = email,
                Password = password,
                IosReceipt = string.Empty,
                AndroidReceipt = string.Empty,
                TransactionId = transactionId,
                SubscriptionId = pridelix.Helpers.Constants.SubscriptionSKU
            });

            return (response.IsSuccess, response.SessionKey);
        }

    }
}
