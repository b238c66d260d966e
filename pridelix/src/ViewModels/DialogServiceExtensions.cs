using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Services.Dialogs;

namespace pridelix.ViewModels
{
    // The alerts the account view models show through their DialogService (drawn by Acr.UserDialogs).
    public static class DialogServiceExtensions
    {
        public static Task ShowAlertAsync(this IDialogService dialogService, string message, string title, string button = "OK") =>
            UserDialogs.Instance.AlertAsync(message, title, button);

        /// <summary>
        /// Resolves to true when the OK button is tapped and false when Cancel is tapped.
        /// </summary>
        public static Task<bool> ShowConfirmAsync(this IDialogService dialogService, string message, string title, string cancel, string ok) =>
            UserDialogs.Instance.ConfirmAsync(new ConfirmConfig { Message = message, Title = title, CancelText = cancel, OkText = ok });
    }

    public static class TaskExtensions
    {
        // Runs the task without awaiting it; a failure is written to the console instead of being lost.
        public static async void FireAndForgetSafeAsync(this Task task)
        {
            try
            {
                // This is async void, so no caller can await it. An exception must be caught here,
                // or it would escape to the synchronization context.
                await task;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
