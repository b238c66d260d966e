// Stand-in for Acr.UserDialogs (Acr.UserDialogs package): dialogs are recorded, their answers come from queues a test fills.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum InputType
    {
        Text
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Placeholder { get; set; }
        public bool IsCancellable { get; set; }
        public InputType InputType { get; set; }

        public PromptConfig SetPlaceholder(string placeholder)
        {
            Placeholder = placeholder;
            return this;
        }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Value = text;
        }

        public bool Ok { get; }
        public string Value { get; }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }

    public class AlertRecord
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string OkText { get; set; }
    }

    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(ConfirmConfig config);
        Task<PromptResult> PromptAsync(PromptConfig config);
    }

    // Nothing is drawn. Alerts, confirms and prompts are recorded in order; a confirm answers the next
    // ConfirmAnswers entry (false = cancel when empty), a prompt the next PromptAnswers entry (cancelled when empty).
    public class UserDialogsImpl : IUserDialogs
    {
        readonly object _lock = new object();

        public List<AlertRecord> Alerts { get; } = new List<AlertRecord>();
        public List<ConfirmConfig> Confirms { get; } = new List<ConfirmConfig>();
        public List<PromptConfig> Prompts { get; } = new List<PromptConfig>();
        public Queue<bool> ConfirmAnswers { get; } = new Queue<bool>();
        public Queue<PromptResult> PromptAnswers { get; } = new Queue<PromptResult>();

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            lock (_lock)
                Alerts.Add(new AlertRecord { Message = message, Title = title, OkText = okText });
            // The task completes at once; the real alert's task completes only when the user
            // dismisses the alert.
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config)
        {
            lock (_lock)
            {
                Confirms.Add(config);
                return Task.FromResult(ConfirmAnswers.Count > 0 && ConfirmAnswers.Dequeue());
            }
        }

        public Task<PromptResult> PromptAsync(PromptConfig config)
        {
            lock (_lock)
            {
                Prompts.Add(config);
                return Task.FromResult(PromptAnswers.Count > 0 ? PromptAnswers.Dequeue() : new PromptResult(false, null));
            }
        }
    }

    public static class UserDialogs
    {
        /// <summary>
        /// Ready at once on every platform; the real Instance on Android throws until
        /// UserDialogs.Init has been given an activity or application.
        /// </summary>
        public static IUserDialogs Instance { get; } = new UserDialogsImpl();
    }
}
