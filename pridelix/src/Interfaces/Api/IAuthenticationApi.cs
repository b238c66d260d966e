/*
 * Refit contract for login and for syncing with the web. The headers on the interface are sent
 * with both requests, each request object is serialised as the JSON body, and either result may be
 * null.
 */
using pridelix.DTOs.Common;
using Refit;
using System;
using System.Threading.Tasks;

namespace pridelix.Interfaces.Api
{
    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IAuthenticationApi
    {
        [Post("/miviren_users_v2/app/api.php?method=login")]
        Task<LoginResponse?> LoginAsync([Body] LoginRequest request);

        [Post("/miviren_users_v2/apple_to_daldefen.php")]
        Task<Message?> SyncWithWebAsync([Body] SyncWithWebRequest request);
    }
}
