/*
 * Request body for the web sync call. The null! initialisers only silence nullable warnings, so
 * each string is still null until it is set.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Common
{
    public class SyncWithWebRequest
    {
        public string Email { get; set; } = null!;
        public string Password { get; set; } = null!;
        public string TransactionId { get; set; } = null!;
        public string Platform { get; set; } = null!;
    }
}
