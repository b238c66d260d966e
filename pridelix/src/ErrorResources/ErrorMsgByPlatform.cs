/*
 * Maps an exception to the alert's text: network failures and timeouts get a connection message,
 * and any other exception gets the app's default error text.
 */
using System;

namespace pridelix.ErrorResources
{
    // The title and text of the alert that BaseViewModel.LogException shows for an error.
    public static class ErrorMsgByPlatform
    {
        public class ErrorMessage
        {
            public string Title { get; set; }

            public string Message { get; set; }
        }

        /// <summary>
        /// A TaskCanceledException, which HttpClient also throws on a timeout, counts as a
        /// connection failure here. The title is always "Error".
        /// </summary>
        public static ErrorMessage MsgByPlatformAll(Exception ex) => new ErrorMessage
        {
            Title = "Error",
            Message = ex is System.Net.Http.HttpRequestException || ex is System.Threading.Tasks.TaskCanceledException
                ? "Could not reach the server. Please check your connection and try again."
                : Resources.AppResources.ErrorDefaultLbl
        };
    }
}
