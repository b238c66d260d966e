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
    }

    public class DialogResult : IDialogResult
    {
        public Exception Exception { get; set; }
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public static class IDialogServiceExtensions
    {
        public static void ShowDialog(this IDialogService dialogService, string name) => dialogService.ShowDialog(name, null, null);
    }

    // ShowDialog: the view registered under the name gets its view model and is shown on top of the modal stack in a
    // page titled with the name (so it is the shown page and gets Appearing); GoBackAsync closes it. A failure
    // (unregistered name, constructor error) reaches the callback as IDialogResult.Exception.
    public class DialogService : IDialogService
    {
        private readonly IContainerProvider _container;
        private readonly PageNavigationService _navigation;

        public DialogService(IContainerProvider container, INavigationService navigationService)
        {
            _container = container;
            _navigation = (PageNavigationService)navigationService;
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            try
            {
                var view = _container.Resolve(typeof(object), name) as View
                    ?? throw new InvalidOperationException($"The dialog '{name}' is not a View.");
                PageNavigationService.AutowireViewModel(_container, view);
                _navigation.PushModal(new ContentPage { Title = name, Content = view });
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
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    public class DisplayedAlert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string CancelButton { get; set; }
    }

    // Alerts are recorded in Alerts, in order.
    public class PageDialogService : IPageDialogService
    {
        public List<DisplayedAlert> Alerts { get; } = new List<DisplayedAlert>();

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            lock (Alerts)
                Alerts.Add(new DisplayedAlert { Title = title, Message = message, CancelButton = cancelButton });
            return Task.CompletedTask;
        }
    }
}
