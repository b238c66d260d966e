// Stand-in for Prism (Prism.Forms package): dialogs shown on the navigation's modal stack, and recorded page alerts.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Services.Dialogs
{
    public interface IDialogResult
    {
        Exception Exception { get; }
        IDialogParameters Parameters { get; }
    }

    public class DialogResult : IDialogResult
    {
        public Exception Exception { get; set; }
        public IDialogParameters Parameters { get; set; } = new DialogParameters();
    }

    public interface IDialogAware
    {
        bool CanCloseDialog();
        void OnDialogClosed();
        void OnDialogOpened(IDialogParameters parameters);
        event Action<IDialogParameters> RequestClose;
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public static class IDialogServiceExtensions
    {
        public static void ShowDialog(this IDialogService dialogService, string name) => dialogService.ShowDialog(name, null, null);
    }

    // The page that hosts a shown dialog on PageNavigationService.ModalStack; its Title is the dialog's name.
    public class DialogPage : ContentPage
    {
        public string DialogName { get; internal set; }
        public View DialogView { get; internal set; }
        public IDialogParameters Parameters { get; internal set; }
    }

    // ShowDialog: the view registered with RegisterDialog gets its view model (registered or by convention), is put in a
    // DialogPage on top of the modal stack (so it is the shown page and gets Appearing) and is added to ShownDialogs.
    // It closes when an IDialogAware view model raises RequestClose (callback called) or when GoBackAsync pops it.
    // Failures (unregistered name, constructor error) reach the callback as IDialogResult.Exception.
    public class DialogService : IDialogService
    {
        private readonly IContainerProvider _container;
        private readonly PageNavigationService _navigation;

        public DialogService(IContainerProvider container, INavigationService navigationService)
        {
            _container = container;
            _navigation = navigationService as PageNavigationService;
        }

        public List<DialogPage> ShownDialogs { get; } = new List<DialogPage>();

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            parameters ??= new DialogParameters();
            try
            {
                object created;
                try
                {
                    created = _container.Resolve(typeof(object), name);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException($"No dialog is registered with the name '{name}' or it failed to be created: {ex.Message}", ex);
                }
                if (!(created is View view))
                    throw new InvalidOperationException($"The dialog '{name}' is {created?.GetType().FullName}, which is not a View.");
                PageNavigationService.AutowireViewModel(_container, view);
                var host = new DialogPage { Title = name, DialogName = name, DialogView = view, Parameters = parameters, Content = view };
                var dialogAware = view.BindingContext as IDialogAware;
                if (dialogAware != null)
                {
                    Action<IDialogParameters> requestClose = null;
                    requestClose = closeParameters =>
                    {
                        if (!dialogAware.CanCloseDialog())
                            return;
                        dialogAware.RequestClose -= requestClose;
                        _navigation?.RemoveModal(host);
                        dialogAware.OnDialogClosed();
                        callback?.Invoke(new DialogResult { Parameters = closeParameters ?? new DialogParameters() });
                    };
                    dialogAware.RequestClose += requestClose;
                    dialogAware.OnDialogOpened(parameters);
                }
                ShownDialogs.Add(host);
                _navigation?.PushModal(host);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DialogResult { Exception = ex });
            }
        }
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    public class DisplayedAlert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string AcceptButton { get; set; }
        public string CancelButton { get; set; }
        public bool Answer { get; set; }
    }

    // Alerts are recorded in Alerts; an accept/cancel alert takes its answer from Answers (false when it is empty).
    public class PageDialogService : IPageDialogService
    {
        private readonly object _lock = new object();

        public List<DisplayedAlert> Alerts { get; } = new List<DisplayedAlert>();

        public Queue<bool> Answers { get; } = new Queue<bool>();

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            lock (_lock)
            {
                var answer = Answers.Count > 0 && Answers.Dequeue();
                Alerts.Add(new DisplayedAlert { Title = title, Message = message, AcceptButton = acceptButton, CancelButton = cancelButton, Answer = answer });
                return Task.FromResult(answer);
            }
        }

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            lock (_lock)
                Alerts.Add(new DisplayedAlert { Title = title, Message = message, CancelButton = cancelButton });
            return Task.CompletedTask;
        }
    }
}
