/*
 * Sends the login and sync-with-web requests and returns the server's typed replies.
 */
using pridelix.DTOs.Common;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Clients
{
    public interface IAuthenticationClient
    {
        Task<LoginResponse> LoginAsync(LoginRequest request);

        Task<Message> SyncWithWebAsync(SyncWithWebRequest request);
    }
}
