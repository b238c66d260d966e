using System.Threading.Tasks;

namespace pridelix.Interfaces.Services.Authentication
{
    // The site's web-account login and the link of an App Store purchase to a web account (AuthenticationService).
    public interface IAuthenticationService
    {
        // (success, the site's message)
        Task<(bool, string)> TryLoginAsync(string email, string password);

        /// <summary>
        /// Returns the same (success, message) pair as TryLoginAsync, and also sends the purchase's
        /// transaction id.
        /// </summary>
        Task<(bool, string)> TryLoginByTransactionIdAsync(string email, string password, string transactionId);
    }
}
