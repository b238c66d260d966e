/*
 * Registers the app's types with Prism's DryIoc-backed container through one public extension
 * method, RegisterAppTypes, which runs the private registration steps in a fixed order. Pages and
 * dialogs are bound to NavigationRoutes names together with their view models. Service and client
 * interfaces are bound to their implementations. The mapper built by AppBootstrapper is added as a
 * ready object. Services are transient unless registered as singletons, in which case one instance
 * is shared by every consumer.
 */
using DryIoc;
using Prism.DryIoc;
using Prism.Ioc;
using pridelix.Dialogs.CrosswordHintShow;
using pridelix.Dialogs.Login;
using pridelix.Dialogs.NoSubscriptionShow;
using pridelix.Dialogs.QuickLinksPopup;
using pridelix.Dialogs.RateApp;
using pridelix.Dialogs.Subscription;
using pridelix.Dialogs.UpdateApp;
using pridelix.Dialogs.Welcome;
using pridelix.Helpers.Extensions;
using pridelix.Helpers.Settings;
using pridelix.Services.Crosswords;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Services.Authentication;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using pridelix.Services.Menu;
using pridelix.Services.Polls;
using pridelix.Interfaces.Services.Polls;
using pridelix.Services.Popular;
using pridelix.Services.Subscription;
using pridelix.Services.Videos;
using pridelix.Services.Home;
using pridelix.Services.LatestNews;
using pridelix.Services.Elections;
using pridelix.Services.Clients;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Home;
using pridelix.Interfaces.Services.LatestNews;
using pridelix.Interfaces.Services.Popular;
using pridelix.Interfaces.Services.Videos;
using pridelix.Interfaces.Services.Menu;
using pridelix.Interfaces.Services.Elections;
using pridelix.Views.Pages.Webview;
using pridelix.Views.Pages.Videos;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Services.LocalCache;
using pridelix.Views.Pages.Common;
using pridelix.Views.Pages.Dashboard;
using pridelix.Views.Common.UserSettings.ContactUsPages;
using pridelix.Views.Common.UserSettings.Login;
using pridelix.Views.Common.UserSettings.NewSubscriptionView;
using pridelix.Views.Navigation;
using AutoMapper;
using pridelix.Helpers.Mapper;
using pridelix.Interfaces.Essentials;
using pridelix.Services.Essentials;
using pridelix.ViewModels.Dashboard;
using pridelix.ViewModels.Common;
using pridelix.ViewModels.Dialogs;
using pridelix.ViewModels.Videos;
using pridelix.ViewModels.Webview;
using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;

namespace pridelix.IoC
{
    public static class ContainerRegistryExtension
    {
        //
        // Summary:
        //     Register all the app types
        //
        // Parameters:
        //   containerRegistry:
        //     Container registry instance
        public static void RegisterAppTypes(this IContainerRegistry containerRegistry)
        {
            // Among these steps, order matters only for RegisterInstances, which reads
            // AppBootstrapper.Mapper at that moment. AppBootstrapper.Configure has to have run
            // before RegisterAppTypes, or the container does not get the configured mapper.
            RegisterNavigation(containerRegistry);
            RegisterInstances(containerRegistry);
            RegisterServices(containerRegistry);
            RegisterRegions(containerRegistry);
            RegisterDialogs(containerRegistry);
        }
        
        /// <summary>
        /// Each route name becomes the key used later to navigate. The second type argument fixes
        /// the view model, so Prism does not look it up by naming convention. The NavigationPage
        /// entry gives no view model type.
        /// </summary>
        private static void RegisterNavigation(IContainerRegistry containerRegistry)
        {
            // pages
            containerRegistry.RegisterForNavigation<pridelix.Views.Navigation.NavigationPage>(NavigationRoutes.NavigationPage);
            containerRegistry.RegisterForNavigation<DashboardPage, DashboardViewModel>(NavigationRoutes.DashboardPage);
            containerRegistry.RegisterForNavigation<WebviewPage, WebviewViewModel>(NavigationRoutes.WebviewPage);
            containerRegistry.RegisterForNavigation<RemoteVideoPage, RemoteVideoViewModel>(NavigationRoutes.RemoteVideoPage);
            containerRegistry.RegisterForNavigation<YoutubePage, YouTubeViewModel>(NavigationRoutes.YoutubePage);
            containerRegistry.RegisterForNavigation<EmbedcodePage, EmbedcodeViewModel>(NavigationRoutes.EmbedcodePage);
            containerRegistry.RegisterForNavigation<pridelix.Views.Pages.Common.PollsDetailsPage, pridelix.ViewModels.Common.PollsDetailsViewModel>(NavigationRoutes.PollsDetailsPage);
            containerRegistry.RegisterForNavigation<SettingsPage, SettingsViewModel>(NavigationRoutes.SettingsPage);
            // Dialog views such as SubscriptionDialog are registered with RegisterForNavigation
            // like the pages, so they are reached by route name in the same way.
            containerRegistry.RegisterForNavigation<SubscriptionDialog, SubscriptionViewModel>(NavigationRoutes.SubscriptionDialog);
            containerRegistry.RegisterForNavigation<SubscriptionPage, SubscriptionPageViewModel>(NavigationRoutes.SubscriptionPage);
            containerRegistry.RegisterForNavigation<QuickLinksDialog, pridelix.ViewModels.Dialogs.QuickLinksViewModel>(NavigationRoutes.QuickLinksDialog);
            containerRegistry.RegisterForNavigation<WelcomeDialog, WelcomeViewModel>(NavigationRoutes.WelcomeDialog);
            containerRegistry.RegisterForNavigation<UpdateAppDialog, UpdateAppViewModel>(NavigationRoutes.UpdateAppDialog);
            containerRegistry.RegisterForNavigation<ContactPage, ContactPageViewModel>(NavigationRoutes.ContactPage);
            containerRegistry.RegisterForNavigation<LoginDialog, LoginDialogViewModel>(NavigationRoutes.LoginDialog);
            containerRegistry.RegisterForNavigation<CrosswordsPage, CrosswordsPageViewModel>(NavigationRoutes.CrosswordsPage);
            containerRegistry.RegisterForNavigation<CrosswordsLandingPage, CrosswordsLandingPageViewModel>(NavigationRoutes.CrosswordsLandingPage);
            containerRegistry.RegisterForNavigation<CrosswordHintDialog, CrosswordHintDialogViewModel>(NavigationRoutes.CrosswordHintDialog);
            containerRegistry.RegisterForNavigation<SyncWithWebDialog, SyncWithWebDialogViewModel>(NavigationRoutes.SyncWithWebDialog);
            containerRegistry.RegisterForNavigation<NoSubscriptionDialog, NoSubscriptionDialogViewModel>(NavigationRoutes.NoSubscriptionDialog);
            containerRegistry.RegisterForNavigation<RateAppDialog, RateAppDialogViewModel>(NavigationRoutes.RateAppDialog);
            containerRegistry.RegisterForNavigation<MoreInfoDialog, MoreInfoDialogViewModel>(NavigationRoutes.MoreInfoDialog);
        }

        /// <summary>
        /// Register creates a transient binding: every resolve, including each constructor that
        /// asks for the interface, gets a new object. State kept inside one of these services is
        /// therefore not shared between view models.
        /// </summary>
        private static void RegisterServices(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IVideosService, VideosService>();
            containerRegistry.Register<IHomeService, HomeService>();
            containerRegistry.Register<ILatestNewsService, LatestNewsService>();
            containerRegistry.Register<IElectionService, ElectionsService>();
            containerRegistry.Register<IHomeClient, HomeClient>();
            containerRegistry.Register<ILatestNewsClient, LatestNewsClient>();
            containerRegistry.Register<IPopularClient, PopularClient>();
            containerRegistry.Register<IVideosClient, VideosClient>();
            containerRegistry.Register<IMenuClient, MenuClient>();
            containerRegistry.Register<IElectionsClient, ElectionsClient>();
            containerRegistry.Register<IPollsService, PollsService>();
            containerRegistry.Register<IPollsClient, PollsClient>();
            containerRegistry.Register<IPopularService, PopularService>();
            containerRegistry.Register<IMenuService, MenuService>();
            containerRegistry.Register<IAuthenticationService, AuthenticationService>();
            containerRegistry.Register<IAuthenticationClient, AuthenticationClient>();
            containerRegistry.Register<ICrosswordsService, CrosswordsService>();
            containerRegistry.Register<pridelix.Interfaces.Services.Clients.ICrosswordsClient, pridelix.Services.Clients.CrosswordsClient>();
            // As a singleton, one Database instance lives as long as the container and is handed
            // to every consumer of IDatabaseService.
            containerRegistry.RegisterSingleton<IDatabaseService, Database>();
            containerRegistry.Register<ISubscriptionService, SubscriptionService>();
            containerRegistry.RegisterSingleton<ISecureStorageService, SecureStorageService>();
            // Binds the Xamarin.Essentials preference and secure-storage interfaces to the
            // library's own implementations, so classes can receive them through constructor
            // injection instead of the static APIs.
            containerRegistry.RegisterSingleton<IPreferences, PreferencesImplementation>();
            containerRegistry.RegisterSingleton<ISecureStorage, SecureStorageImplementation>();
        }

        /// <summary>
        /// RegisterInstance hands out this exact object on every resolve. It reads
        /// AppBootstrapper.Mapper once, here, so the object registered is whatever that property
        /// holds at this moment.
        /// </summary>
        private static void RegisterInstances(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IMapper>(AppBootstrapper.Mapper);
        }

        private static void RegisterRegions(IContainerRegistry containerRegistry)
        {
        }

        /// <summary>
        /// Adds nothing; the dialog views in this file are registered in RegisterNavigation rather
        /// than through RegisterDialog.
        /// </summary>
        private static void RegisterDialogs(IContainerRegistry containerRegistry)
        {
        }
    }
}
