/*
 * Logs a user in through the authentication client in one of two ways: by email and password, or
 * by email, password and a transaction id. Each server reply is reduced to a success flag and a
 * message.
 */
using pridelix.DTOs.Common;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Clients;
using System.Linq;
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
                Email = email,
                Password = password,
            });

            // The message is the first entry of the reply's messages list. It is null when that
            // list is null or empty, or when its first entry is null.
            return (response.success, response.messages?.FirstOrDefault()?.message);
        }

        public async Task<(bool, string)> TryLoginByTransactionIdAsync(string email, string password, string transactionId)
        {
            var response = await _authenticationClient.SyncWithWebAsync(new SyncWithWebRequest
            {
                Email = email,
                Password = password,
                TransactionId = transactionId,
                Platform = "ios"
            });

            return (response.success, response.message);
        }

    }
}
