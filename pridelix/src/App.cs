using System;
using pridelix.Helpers.Mapper;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using pridelix.ViewModels.Common;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Xamarin.Essentials;

namespace pridelix
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Set once in OnInitialized; it reads false until then.
        /// </summary>
        public static bool AppIsTabletFormFactor { get; private set; }

        /// <summary>
        /// In device-independent units and set in OnInitialized; it reads 0 until then.
        /// </summary>
        public static double ScreenWidth { get; private set; }

        public App(IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            AppBootstrapper.Configure();
            containerRegistry.RegisterAppTypes();
        }

        /// <summary>
        /// This is async void, so Prism does not wait for the start navigation, and the caller
        /// never sees an exception thrown after the await.
        /// </summary>
        protected override async void OnInitialized()
        {
            AppIsTabletFormFactor = Container.Resolve<IDeviceInfoService>().IsTablet;
            var display = DeviceDisplay.MainDisplayInfo;
            // Pixels divided by density, e.g. 1080 px at density 2.625 gives about 411.4. A
            // density of 0 falls back to raw pixels.
            ScreenWidth = display.Density > 0 ? display.Width / display.Density : display.Width;
            // The theme chosen in the settings (light until one is chosen).
            SettingsViewModel.ApplyTheme(Container.Resolve<ISecureStorageService>().AppTheme);

            // The dashboard is pushed inside a NavigationPage, so it becomes the root of the
            // stack.
            var result = await NavigationService.NavigateAsync(NavigationRoutes.NavigationPage + "/" + NavigationRoutes.DashboardPage);
            if (!result.Success)
                Console.WriteLine($"Start navigation failed: {result.Exception}");
        }
    }
}
