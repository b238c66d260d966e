// Stand-in for Prism (Prism.Forms package): the Forms application base that builds the container and starts navigation.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public abstract class PrismApplicationBase : Application
    {
        private IContainerExtension _containerExtension;

        // As the real one: container, Prism's services, the platform's and the app's registrations, then OnInitialized().
        protected PrismApplicationBase(IPlatformInitializer platformInitializer)
        {
            _containerExtension = CreateContainerExtension();
            RegisterRequiredTypes(_containerExtension);
            platformInitializer?.RegisterTypes(_containerExtension);
            RegisterTypes(_containerExtension);
            NavigationService = _containerExtension.Resolve<INavigationService>();
            OnInitialized();
        }

        public IContainerProvider Container => _containerExtension;

        protected INavigationService NavigationService { get; set; }

        protected abstract IContainerExtension CreateContainerExtension();

        /// <summary>
        /// Prism's own registers further services as well, such as IEventAggregator and
        /// IDeviceService, which are not registered here.
        /// </summary>
        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<INavigationService>(new PageNavigationService(_containerExtension, this));
            containerRegistry.RegisterSingleton<IPageDialogService, PageDialogService>();
            containerRegistry.RegisterSingleton<IDialogService, DialogService>();
            containerRegistry.RegisterForNavigation<NavigationPage>();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
