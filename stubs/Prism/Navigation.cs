// Stand-in for Prism (Prism.Core/Prism.Forms packages): page navigation by URI over Application.MainPage, NavigationPages and a modal stack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.AppModel
{
    public interface IPageLifecycleAware
    {
        void OnAppearing();
        void OnDisappearing();
    }
}

namespace Prism.Navigation
{
    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface IInitializeAsync
    {
        Task InitializeAsync(INavigationParameters parameters);
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    public class NavigationException : Exception
    {
        public NavigationException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public interface INavigationService
    {
        Task<INavigationResult> GoBackAsync();
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
    }

    // One navigation service for the whole app (Prism gives each page its own; here relative navigation always starts
    // from the shown page). The shown page is the top of ModalStack, else Application.MainPage, taking a
    // NavigationPage's CurrentPage in either case.
    public class PageNavigationService : INavigationService
    {
        private readonly IContainerProvider _container;
        private readonly Application _application;

        public PageNavigationService(IContainerProvider container, Application application)
        {
            _container = container;
            _application = application;
        }

        // Xamarin.Forms' modal stack (Application.Current.MainPage.Navigation.ModalStack), bottom first.
        private IReadOnlyList<Page> ModalStack => _application.MainPage?.Navigation.ModalStack ?? new List<Page>().AsReadOnly();

        public Page ShownPage => Leaf(TopPage);

        private Page TopPage => ModalStack.Count > 0 ? ModalStack[ModalStack.Count - 1] : _application.MainPage;

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters)
        {
            try
            {
                await NavigateInternal(name, parameters ?? new NavigationParameters());
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                return new NavigationResult { Success = false, Exception = ex };
            }
        }

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null);

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters)
        {
            try
            {
                parameters ??= new NavigationParameters();
                var from = ShownPage;
                if (PopOne() == null)
                    throw new NavigationException("There is no page to go back to: the shown page is the application's main page.");
                InvokeNavigatedFrom(from, parameters);
                UpdateShown(from);
                InvokeNavigatedTo(ShownPage, parameters);
                return Task.FromResult<INavigationResult>(new NavigationResult { Success = true });
            }
            catch (Exception ex)
            {
                return Task.FromResult<INavigationResult>(new NavigationResult { Success = false, Exception = ex });
            }
        }

        private async Task NavigateInternal(string uri, INavigationParameters parameters)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri), "The navigation URI is empty.");
            var path = uri.Trim();
            var schemeEnd = path.IndexOf("://", StringComparison.Ordinal);
            if (schemeEnd >= 0 && schemeEnd < path.IndexOf('/'))
                path = path.Substring(schemeEnd + 3);
            var absolute = path.StartsWith("/", StringComparison.Ordinal);
            var segments = new Queue<string>(path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            if (segments.Count == 0)
                throw new NavigationException($"The URI '{uri}' names no page.");

            var backs = 0;
            while (!absolute && segments.Count > 0 && segments.Peek() == "..")
            {
                segments.Dequeue();
                backs++;
            }

            // Create and initialize every page first: a failure leaves the stacks untouched.
            var pages = segments.Select(CreatePage).ToList();
            foreach (var page in pages)
                await InitializePage(page, parameters);

            var from = ShownPage;
            if (backs > ModalStack.Sum(m => 1 + NavigationStackCount(m)) + NavigationStackCount(_application.MainPage))
                throw new NavigationException($"Cannot go back {backs} page(s) from the shown page.");
            InvokeNavigatedFrom(from, parameters);
            for (var i = 0; i < backs; i++)
                PopOne();
            for (var i = 0; i < pages.Count; i++)
            {
                if (absolute && i == 0)
                {
                    while (ModalStack.Count > 0)
                        await _application.MainPage.Navigation.PopModalAsync(false);
                    _application.MainPage = pages[i];
                }
                else
                {
                    await Attach(pages[i]);
                }
            }
            UpdateShown(from);
            if (pages.Count == 0)
                InvokeNavigatedTo(ShownPage, parameters);
            foreach (var page in pages)
                InvokeNavigatedTo(page, parameters);
        }

        // Puts a page on top: as MainPage when there is none, else onto the NavigationPage that holds the top page, else
        // modally. A NavigationPage whose stack is still empty takes the page as its root.
        private async Task Attach(Page page)
        {
            if (TopPage == null)
            {
                _application.MainPage = page;
                return;
            }
            var navigationPage = DeepestNavigationPage(TopPage);
            if (page is NavigationPage || navigationPage == null)
            {
                await _application.MainPage.Navigation.PushModalAsync(page, false);
                return;
            }
            await navigationPage.PushAsync(page);
        }

        // Removes the top page: from the NavigationPage that shows it when it has more than one page, else the top modal.
        private Page PopOne()
        {
            // Pages taken off a stack, here or by an absolute navigation, are only removed; Prism
            // also calls IDestructible.Destroy on each removed page and its view model.
            var top = TopPage;
            var navigationPage = DeepestNavigationPage(top);
            if (navigationPage != null && navigationPage.Pages.Count() > 1)
            {
                var popped = navigationPage.CurrentPage;
                navigationPage.PopAsync().GetAwaiter().GetResult();
                return popped;
            }
            if (ModalStack.Count == 0)
                return null;
            _application.MainPage.Navigation.PopModalAsync(false).GetAwaiter().GetResult();
            return top;
        }

        // Used by the dialog service: a dialog is shown on top of the modal stack.
        internal void PushModal(Page page)
        {
            var from = ShownPage;
            if (_application.MainPage == null)
                throw new NavigationException("A dialog cannot be shown before the application has a MainPage.");
            _application.MainPage.Navigation.PushModalAsync(page, false).GetAwaiter().GetResult();
            UpdateShown(from);
        }

        private static int NavigationStackCount(Page page)
        {
            var navigationPage = DeepestNavigationPage(page);
            return navigationPage == null ? 0 : Math.Max(0, navigationPage.Pages.Count() - 1);
        }

        private static NavigationPage DeepestNavigationPage(Page page)
        {
            NavigationPage found = null;
            while (page is NavigationPage navigationPage)
            {
                found = navigationPage;
                page = navigationPage.CurrentPage;
            }
            return found;
        }

        private static Page Leaf(Page page)
        {
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
                page = navigationPage.CurrentPage;
            return page;
        }

        private void UpdateShown(Page before)
        {
            var after = ShownPage;
            if (ReferenceEquals(before, after))
                return;
            before?.SendDisappearing();
            after?.SendAppearing();
        }

        private Page CreatePage(string name)
        {
            object view;
            try
            {
                view = _container.Resolve(typeof(object), name);
            }
            catch (Exception ex)
            {
                throw new NavigationException($"An error occurred while resolving the page '{name}': {ex.Message}", ex);
            }
            if (!(view is Page page))
                throw new NavigationException($"'{name}' is registered as {view?.GetType().FullName}, which is not a Page.");
            AutowireViewModel(_container, page);
            page.Appearing += (sender, e) => InvokeLifecycle(page, aware => aware.OnAppearing());
            page.Disappearing += (sender, e) => InvokeLifecycle(page, aware => aware.OnDisappearing());
            return page;
        }

        internal static void AutowireViewModel(IContainerProvider container, BindableObject view)
        {
            var viewModelType = ViewModelLocationProvider.GetViewModelType(view.GetType());
            if (viewModelType != null)
                view.BindingContext = container.Resolve(viewModelType);
        }

        private static void InvokeLifecycle(Page page, Action<IPageLifecycleAware> action)
        {
            if (page is IPageLifecycleAware pageAware)
                action(pageAware);
            if (page.BindingContext is IPageLifecycleAware viewModelAware && !ReferenceEquals(viewModelAware, page))
                action(viewModelAware);
        }

        private async Task InitializePage(Page page, INavigationParameters parameters)
        {
            foreach (var target in Targets(page))
            {
                (target as IInitialize)?.Initialize(parameters);
                if (target is IInitializeAsync initializeAsync)
                    await initializeAsync.InitializeAsync(parameters);
            }
        }

        private static void InvokeNavigatedFrom(Page page, INavigationParameters parameters)
        {
            foreach (var target in Targets(page))
                (target as INavigatedAware)?.OnNavigatedFrom(parameters);
        }

        private static void InvokeNavigatedTo(Page page, INavigationParameters parameters)
        {
            foreach (var target in Targets(page))
                (target as INavigatedAware)?.OnNavigatedTo(parameters);
        }

        private static IEnumerable<object> Targets(Page page)
        {
            if (page == null)
                yield break;
            yield return page;
            if (page.BindingContext != null && !ReferenceEquals(page.BindingContext, page))
                yield return page.BindingContext;
        }
    }
}
