// Stand-in for Xamarin.Forms (Xamarin.Forms package): pages, navigation, Application and Shell (state only, nothing drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page));
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create(nameof(BackgroundImageSource), typeof(ImageSource), typeof(Page));
        bool hasAppeared;

        public Page()
        {
            Navigation = new PageNavigation(this);
        }

        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
        public bool IsBusy { get { return (bool)GetValue(IsBusyProperty); } set { SetValue(IsBusyProperty, value); } }
        public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }
        public ImageSource IconImageSource { get { return (ImageSource)GetValue(IconImageSourceProperty); } set { SetValue(IconImageSourceProperty, value); } }
        public ImageSource BackgroundImageSource { get { return (ImageSource)GetValue(BackgroundImageSourceProperty); } set { SetValue(BackgroundImageSourceProperty, value); } }
        public INavigation Navigation { get; }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        internal virtual Page ContainedCurrentPage => null;

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }

        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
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
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);
        readonly List<Page> stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            PushAsync(root);
        }

        public Color BarBackgroundColor { get { return (Color)GetValue(BarBackgroundColorProperty); } set { SetValue(BarBackgroundColorProperty, value); } }
        public Color BarTextColor { get { return (Color)GetValue(BarTextColorProperty); } set { SetValue(BarTextColorProperty, value); } }
        public Page CurrentPage => stack.LastOrDefault();
        public Page RootPage => stack.FirstOrDefault();
        public IReadOnlyList<Page> Pages => stack.AsReadOnly();

        internal override Page ContainedCurrentPage => CurrentPage;

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static bool GetHasBackButton(BindableObject page) => (bool)page.GetValue(HasBackButtonProperty);
        public static void SetHasBackButton(BindableObject page, bool value) => page.SetValue(HasBackButtonProperty, value);

        public Task PushAsync(Page page)
        {
            return PushAsync(page, true);
        }

        public Task PushAsync(Page page, bool animated)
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
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            return PopAsync(true);
        }

        /// <summary>Removes and returns the top page; returns null when only the root is left.</summary>
        public Task<Page> PopAsync(bool animated)
        {
            if (stack.Count <= 1)
            {
                return Task.FromResult<Page>(null);
            }
            var page = stack[stack.Count - 1];
            RemovePage(page);
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task PopToRootAsync()
        {
            return PopToRootAsync(true);
        }

        public async Task PopToRootAsync(bool animated)
        {
            while (stack.Count > 1)
            {
                await PopAsync(animated);
            }
        }

        internal void InsertPageBefore(Page page, Page before)
        {
            stack.Insert(stack.IndexOf(before), page);
            AddLogicalChild(page);
        }

        internal void RemovePage(Page page)
        {
            if (stack.Remove(page))
            {
                RemoveLogicalChild(page);
                OnPropertyChanged(nameof(CurrentPage));
            }
        }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        void InsertPageBefore(Page page, Page before);
        void RemovePage(Page page);
    }

    /// <summary>A page's Navigation: stack operations go to the enclosing NavigationPage; modal pages are kept on Application.Current.</summary>
    sealed class PageNavigation : INavigation
    {
        static readonly List<Page> NoApplicationModalStack = new List<Page>();
        readonly Page owner;

        public PageNavigation(Page owner)
        {
            this.owner = owner;
        }

        NavigationPage Container
        {
            get
            {
                for (Element e = owner; e != null; e = e.Parent)
                {
                    if (e is NavigationPage navigationPage)
                    {
                        return navigationPage;
                    }
                }
                return null;
            }
        }

        NavigationPage RequiredContainer => Container ?? throw new InvalidOperationException("PushAsync is not supported globally on iOS, please use a NavigationPage.");

        static List<Page> Modals => Application.Current?.ModalPages ?? NoApplicationModalStack;

        public IReadOnlyList<Page> NavigationStack => Container?.Pages ?? new List<Page>().AsReadOnly();
        public IReadOnlyList<Page> ModalStack => Modals.AsReadOnly();
        public Task PushAsync(Page page) => RequiredContainer.PushAsync(page);
        public Task PushAsync(Page page, bool animated) => RequiredContainer.PushAsync(page, animated);
        public Task<Page> PopAsync() => RequiredContainer.PopAsync();
        public Task<Page> PopAsync(bool animated) => RequiredContainer.PopAsync(animated);
        public Task PopToRootAsync() => RequiredContainer.PopToRootAsync();
        public Task PopToRootAsync(bool animated) => RequiredContainer.PopToRootAsync(animated);
        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public void InsertPageBefore(Page page, Page before) => RequiredContainer.InsertPageBefore(page, before);
        public void RemovePage(Page page) => RequiredContainer.RemovePage(page);

        public Task PushModalAsync(Page page, bool animated)
        {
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
        static Application current;
        ResourceDictionary resources = new ResourceDictionary();
        Page mainPage;

        public Application()
        {
            Current = this;
        }

        /// <summary>The last Application constructed (or set).</summary>
        public static Application Current
        {
            get { return current; }
            set { current = value; }
        }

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

        public ResourceDictionary Resources
        {
            get { return resources; }
            set { resources = value ?? new ResourceDictionary(); }
        }

        internal List<Page> ModalPages { get; } = new List<Page>();

        public event EventHandler<Page> PageAppearing;
        public event EventHandler<Page> PageDisappearing;

        internal void SendPageAppearing(Page page) => PageAppearing?.Invoke(this, page);
        internal void SendPageDisappearing(Page page) => PageDisappearing?.Invoke(this, page);

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }
    }

    public class ShellNavigationState
    {
        public ShellNavigationState(string location)
        {
            Location = new Uri(location ?? string.Empty, UriKind.RelativeOrAbsolute);
        }

        public ShellNavigationState(Uri location)
        {
            Location = location;
        }

        public Uri Location { get; }

        public static implicit operator ShellNavigationState(string value) => new ShellNavigationState(value);
        public static implicit operator ShellNavigationState(Uri value) => new ShellNavigationState(value);
    }

    /// <summary>Shell.Current is Application.Current.MainPage when that is a Shell, else null. GoToAsync records the route in Routes.</summary>
    public class Shell : Page
    {
        public static Shell Current => Application.Current?.MainPage as Shell;

        public List<ShellNavigationState> Routes { get; } = new List<ShellNavigationState>();

        public ShellNavigationState CurrentState => Routes.LastOrDefault();

        public Task GoToAsync(ShellNavigationState state)
        {
            return GoToAsync(state, true);
        }

        public Task GoToAsync(ShellNavigationState state, bool animate)
        {
            Routes.Add(state);
            return Task.CompletedTask;
        }
    }
}
