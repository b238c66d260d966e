// Stand-in for Prism (Prism.Core/Prism.Forms/Prism.DryIoc.Forms packages): container abstractions, registration extensions, DryIoc adapter.
using System;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);
        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry containerRegistry, TInterface instance) =>
            containerRegistry.RegisterInstance(typeof(TInterface), instance);

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom =>
            containerRegistry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom =>
            containerRegistry.Register(typeof(TFrom), typeof(TTo));

        // The page is registered by name (default: the view type's Name); its view model is found by convention.
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null) where TView : Page =>
            containerRegistry.Register(typeof(object), typeof(TView), string.IsNullOrWhiteSpace(name) ? typeof(TView).Name : name);

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null) where TView : Page where TViewModel : class
        {
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            containerRegistry.RegisterForNavigation<TView>(name);
        }
    }
}

namespace Prism.DryIoc
{
    using global::DryIoc;
    using Prism.Ioc;

    public class DryIocContainerExtension : IContainerExtension
    {
        private readonly Container _container = new Container();

        public DryIocContainerExtension()
        {
            _container.RegisterInstance(typeof(IContainerProvider), this);
        }

        public object Resolve(Type type) => _container.Resolve(type);

        public object Resolve(Type type, string name) => _container.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _container.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _container.Register(from, to, Reuse.Singleton);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            _container.Register(from, to, Reuse.Transient);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            _container.Register(from, to, Reuse.Transient, name);
            return this;
        }
    }

    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer platformInitializer = null) : base(platformInitializer)
        {
        }

        /// <summary>
        /// Prism's version builds the container from the overridable CreateContainerRules; this
        /// stub has no such hook, so only the rules built into this Container apply.
        /// </summary>
        protected override IContainerExtension CreateContainerExtension() => new DryIocContainerExtension();
    }
}
