// Stand-in for Xamarin.Forms (Xamarin.Forms package): pages, navigation and Application (state only, nothing drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        bool hasAppeared;

        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
        public INavigation Navigation { get; } = new PageNavigation();

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        internal virtual Page ContainedCurrentPage => null;

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        /// <summary>Marks the page shown: OnAppearing, Appearing, then the contained page (NavigationPage.CurrentPage), then Application.PageAppearing. Does nothing if already shown.</summary>
        public void SendAppearing()
        {
            if (hasAppeared)
            {
                return;
            }
            hasAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            ContainedCurrentPage?.SendAppearing();
            Application.Current?.SendPageAppearing(this);
        }

        /// <summary>Marks the page no longer shown: the contained page first, then OnDisappearing, Disappearing, Application.PageDisappearing. Does nothing if not shown.</summary>
        public void SendDisappearing()
        {
            if (!hasAppeared)
            {
                return;
            }
            hasAppeared = false;
            ContainedCurrentPage?.SendDisappearing();
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.SendPageDisappearing(this);
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null, propertyChanged: ReplaceChild);

        public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
    }

    /// <summary>A stack of pages. Push/Pop change the stack and CurrentPage only; the Prism stand-in raises Appearing/Disappearing.</summary>
    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        readonly List<Page> stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            PushAsync(root);
        }

        public Page CurrentPage => stack.LastOrDefault();
        public IReadOnlyList<Page> Pages => stack.AsReadOnly();

        internal override Page ContainedCurrentPage => CurrentPage;

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        public Task PushAsync(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            if (stack.Contains(page))
            {
                throw new InvalidOperationException("Page must not already be in the navigation stack");
            }
            stack.Add(page);
            AddLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
            return Task.CompletedTask;
        }

        /// <summary>Removes and returns the top page; returns null when only the root is left.</summary>
        public Task<Page> PopAsync()
        {
            if (stack.Count <= 1)
            {
                return Task.FromResult<Page>(null);
            }
            var page = stack[stack.Count - 1];
            stack.Remove(page);
            RemoveLogicalChild(page);
            OnPropertyChanged(nameof(CurrentPage));
            return Task.FromResult(page);
        }
    }

    /// <summary>
    /// This INavigation has only the modal members; in Xamarin.Forms it also has PushAsync,
    /// PopAsync and NavigationStack.
    /// </summary>
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync(bool animated);
    }

    /// <summary>A page's Navigation: modal pages are kept on Application.Current.</summary>
    sealed class PageNavigation : INavigation
    {
        static readonly List<Page> NoApplicationModalStack = new List<Page>();

        static List<Page> Modals => Application.Current?.ModalPages ?? NoApplicationModalStack;

        public IReadOnlyList<Page> ModalStack => Modals.AsReadOnly();

        public Task PushModalAsync(Page page, bool animated)
        {
            // The animated argument is ignored here, whereas Xamarin.Forms animates the transition
            // when it is true.
            Modals.Add(page);
            page.Parent = Application.Current;
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            var modals = Modals;
            if (modals.Count == 0)
            {
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            }
            var page = modals[modals.Count - 1];
            modals.RemoveAt(modals.Count - 1);
            return Task.FromResult(page);
        }
    }

    public class Application : Element
    {
        Page mainPage;

        public Application()
        {
            Current = this;
        }

        /// <summary>The last Application constructed.</summary>
        public static Application Current { get; private set; }

        /// <summary>The shown root page. Setting it does not raise Appearing (the Prism stand-in does).</summary>
        public Page MainPage
        {
            get { return mainPage; }
            set
            {
                if (mainPage == value)
                {
                    return;
                }
                RemoveLogicalChild(mainPage);
                mainPage = value;
                AddLogicalChild(value);
                OnPropertyChanged(nameof(MainPage));
            }
        }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        internal List<Page> ModalPages { get; } = new List<Page>();

        public event EventHandler<Page> PageAppearing;
        public event EventHandler<Page> PageDisappearing;

        internal void SendPageAppearing(Page page) => PageAppearing?.Invoke(this, page);
        internal void SendPageDisappearing(Page page) => PageDisappearing?.Invoke(this, page);
    }
}
