using DryIoc;
using Prism.DryIoc;
using Prism.Ioc;
using pridelix.Dialogs.CrosswordHintShow;
using pridelix.Dialogs.Login;
using pridelix.Dialogs.MainAboutInfo;
using pridelix.Dialogs.NoSubscriptionShow;
using pridelix.Dialogs.PollsInfo;
using pridelix.Dialogs.QuickLinksPopup;
using pridelix.Dialogs.RateApp;
using pridelix.Dialogs.SettingsInformation;
using pridelix.Dialogs.Subscription;
using pridelix.Dialogs.UpdateApp;
using pridelix.Dialogs.Welcome;
using pridelix.Helpers.AppCaching;
using pridelix.Helpers.AppCaching.Interfaces;
using pridelix.Helpers.AppUpdater;
using pridelix.Helpers.AppUpdater.Interfaces;
using pridelix.Helpers.AutoMapper;
using pridelix.Helpers.AutoMapper.Interfaces;
using pridelix.Helpers.Configuration;
using pridelix.Helpers.Configuration.Interfaces;
using pridelix.Helpers.Extensions;
using pridelix.Helpers.Http;
using pridelix.Helpers.Http.Interfaces;
using pridelix.Helpers.NavigationParams;
using pridelix.Helpers.Serialization;
using pridelix.Helpers.Serialization.Interfaces;
using pridelix.Helpers.Settings;
using pridelix.Helpers.Settings.Interfaces;
using pridelix.Helpers.Setup;
using pridelix.Helpers.Setup.Interfaces;
using pridelix.Services.Analytics;
using pridelix.Services.Crosswords;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Services.Login;
using pridelix.Services.Menu;
using pridelix.Services.Polls;
using pridelix.Services.Popular;
using pridelix.Services.RemoteConfig;
using pridelix.Services.Subscription;
using pridelix.Services.TodayInHistory;
using pridelix.Services.UserPreference;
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
using pridelix.UserControls.HomeElectionsTabSelector;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Services.LocalCache;
using pridelix.Views.Pages.Common;
using pridelix.Views.Common.LatestNews.MainLatestNews.Dashboard;
using pridelix.Views.Common.LatestNews.MainLatestNewsTab.Dashboard;
using pridelix.Views.Common.Polls.PollsDetails;
using pridelix.Views.Common.Popular.PopularPage;
using pridelix.Views.Common.QuickLinks;
using pridelix.Views.Common.TravelProData.Youtube;
using pridelix.Views.Common.UserSettings.ContactUsPages;
using pridelix.Views.Common.UserSettings.Login;
using pridelix.Views.Common.UserSettings.NewSubscriptionView;
using pridelix.Views.Common.UserSettings.SettingsPage;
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
            RegisterNavigation(containerRegistry);
            RegisterInstances(containerRegistry);
            RegisterServices(containerRegistry);
            RegisterRegions(containerRegistry);
            RegisterDialogs(containerRegistry);
        }
        
        private static void RegisterNavigation(IContainerRegistry containerRegistry)
        {
            // pages
            containerRegistry.RegisterForNavigation<pridelix.Views.Navigation.NavigationPage>(NavigationRoutes.NavigationPage);
            containerRegistry.RegisterForNavigation<DashboardPage, DashboardViewModel>(NavigationRoutes.DashboardPage);
            containerRegistry.RegisterForNavigation<WebviewPage, WebviewViewModel>(NavigationRoutes.WebviewPage);
            containerRegistry.RegisterForNavigation<RemoteVideoPage, RemoteVideoViewModel>(NavigationRoutes.RemoteVideoPage);
            containerRegistry.RegisterForNavigation<YoutubePage, YouTubeViewModel>(NavigationRoutes.YoutubePage);
            containerRegistry.RegisterForNavigation<EmbedcodePage, EmbedcodeViewModel>(NavigationRoutes.EmbedcodePage);
            containerRegistry.RegisterForNavigation<PollsDetailsPage>(NavigationRoutes.PollsDetailsPage);
            containerRegistry.RegisterForNavigation<PopularPage, PopularPageViewModel>(NavigationRoutes.PopularPage);
            containerRegistry.RegisterForNavigation<SettingsPage>(NavigationRoutes.SettingsPage);
            containerRegistry.RegisterDialog<SubscriptionDialog, SubscriptionDialogViewModel>(NavigationRoutes.SubscriptionDialog);
            containerRegistry.RegisterForNavigation<SubscriptionPage>(NavigationRoutes.SubscriptionPage);
            containerRegistry.RegisterDialog<QuickLinksDialog, QuickLinksDialogViewModel>(NavigationRoutes.QuickLinksDialog);
            containerRegistry.RegisterDialog<SettingsInformationDialog>(NavigationRoutes.SettingsInformationDialog);
            containerRegistry.RegisterDialog<WelcomeDialog>(NavigationRoutes.WelcomeDialog);
            containerRegistry.RegisterDialog<UpdateAppDialog, UpdateAppDialogViewModel>(NavigationRoutes.UpdateAppDialog);
            containerRegistry.RegisterForNavigation<ContactPage, ContactPageViewModel>(NavigationRoutes.ContactPage);
            containerRegistry.RegisterDialog<LoginDialog>(NavigationRoutes.LoginDialog);
            containerRegistry.RegisterForNavigation<CrosswordsPage, CrosswordsPageViewModel>(NavigationRoutes.CrosswordsPage);
            containerRegistry.RegisterForNavigation<CrosswordsLandingPage, CrosswordsLandingPageViewModel>(NavigationRoutes.CrosswordsLandingPage);
            containerRegistry.RegisterForNavigation<CrosswordHintDialog, CrosswordHintDialogViewModel>(NavigationRoutes.CrosswordHintDialog);
            containerRegistry.RegisterDialog<LinkAppleToDALDEFENDialog>(NavigationRoutes.LinkAppleToDALDEFENDialog);
            containerRegistry.RegisterDialog<SyncWithWebDialog>(NavigationRoutes.SyncWithWebDialog);
            containerRegistry.RegisterDialog<NoSubscriptionDialog>(NavigationRoutes.NoSubscriptionDialog);
            containerRegistry.RegisterDialog<RateAppDialog>(NavigationRoutes.RateAppDialog);
            containerRegistry.RegisterDialog<MoreInfoDialog>(NavigationRoutes.MoreInfoDialog);
        }

        private static void RegisterServices(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IAppUpdateService, AppUpdateService>();
            containerRegistry.Register<IAppUpdateService, AppUpdateService>();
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
            containerRegistry.Register<ILocalCachingService, LocalCachingService>();
            containerRegistry.Register<IPollsService, PollsService>();
            containerRegistry.Register<IPopularService, PopularService>();
            containerRegistry.Register<IMenuService, MenuService>();
            containerRegistry.Register<ILoginService, LoginService>();
            containerRegistry.Register<ICrosswordsService, CrosswordsService>();
            containerRegistry.RegisterSingleton<IDatabaseService, Database>();
            containerRegistry.Register<ISubscriptionService, SubscriptionService>();
            containerRegistry.RegisterSingleton<ISecureStorageService, SecureStorageService>();
            containerRegistry.RegisterSingleton<IPreferences, PreferencesImplementation>();
            containerRegistry.RegisterSingleton<ISecureStorage, SecureStorageImplementation>();
            containerRegistry.Register<ITodayInHistoryService, TodayInHistoryService>();
        }

        private static void RegisterInstances(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IMapper>(AppBootstrapper.Mapper);
        }

        private static void RegisterRegions(IContainerRegistry containerRegistry)
        {
        }

        private static void RegisterDialogs(IContainerRegistry containerRegistry)
        {
        }
    }
}
