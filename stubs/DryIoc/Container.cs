// Stand-in for DryIoc (DryIoc.dll package): a small container with singleton/transient registrations and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace DryIoc
{
    public interface IReuse
    {
    }

    public static class Reuse
    {
        public static readonly IReuse Transient = new ReuseKind();
        public static readonly IReuse Singleton = new ReuseKind();

        private sealed class ReuseKind : IReuse
        {
        }
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    // A later registration of the same service type and key replaces the earlier one (as Prism's DryIoc rules ask).
    // Unregistered concrete classes are resolved as transients. Constructor: among those whose parameters are all resolvable,
    // the one with the most registered parameters, then the fewest parameters needing an unregistered class.
    public class Container
    {
        private sealed class Registration
        {
            public Type ImplementationType;
            public bool IsSingleton;
            public object Instance;
            public bool HasInstance;
        }

        private readonly Dictionary<(Type, object), Registration> _registrations = new Dictionary<(Type, object), Registration>();
        private readonly object _lock = new object();
        [ThreadStatic] private static HashSet<Type> _resolving;

        public void Register(Type serviceType, Type implementationType, IReuse reuse = null, object serviceKey = null)
        {
            // DryIoc refuses, at registration, an implementation type that is abstract or not
            // assignable to the service type; this stub stores any type, so a mismatch shows up
            // only later, when Resolve hands back an object of the wrong type or construction
            // fails.
            lock (_lock)
                _registrations[(serviceType, serviceKey)] = new Registration { ImplementationType = implementationType, IsSingleton = reuse == Reuse.Singleton };
        }

        public void RegisterInstance(Type serviceType, object instance)
        {
            lock (_lock)
                _registrations[(serviceType, null)] = new Registration { Instance = instance, HasInstance = true };
        }

        private bool IsRegistered(Type serviceType)
        {
            lock (_lock)
                return _registrations.ContainsKey((serviceType, null));
        }

        public object Resolve(Type serviceType, object serviceKey = null)
        {
            Registration registration;
            lock (_lock)
                _registrations.TryGetValue((serviceType, serviceKey), out registration);
            if (registration == null)
            {
                if (serviceKey != null)
                    throw new ContainerException($"Unable to resolve {serviceType} with service key '{serviceKey}': it is not registered.");
                if (!IsConstructible(serviceType))
                    throw new ContainerException($"Unable to resolve {serviceType}: it is not registered and is not a concrete class.");
                return Construct(serviceType);
            }
            if (registration.HasInstance)
                return registration.Instance;
            if (!registration.IsSingleton)
                return Construct(registration.ImplementationType);
            lock (registration)
            {
                if (!registration.HasInstance)
                {
                    registration.Instance = Construct(registration.ImplementationType);
                    registration.HasInstance = true;
                }
                return registration.Instance;
            }
        }

        private static bool IsConstructible(Type type) =>
            type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);

        private bool CanResolve(Type type, HashSet<Type> visiting = null)
        {
            if (IsRegistered(type))
                return true;
            visiting ??= new HashSet<Type>();
            if (!IsConstructible(type) || (_resolving != null && _resolving.Contains(type)) || !visiting.Add(type))
                return false;
            var result = type.GetConstructors().Any(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(p.ParameterType, visiting)));
            visiting.Remove(type);
            return result;
        }

        private object Construct(Type type)
        {
            _resolving ??= new HashSet<Type>();
            if (!_resolving.Add(type))
                throw new ContainerException($"Recursive dependency detected when resolving {type}.");
            try
            {
                // Registered parameters count first; a parameter only resolvable by constructing an unregistered
                // class counts against the constructor (so NavigationPage() wins over NavigationPage(Page root)).
                var ctor = type.GetConstructors()
                    .Where(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(p.ParameterType)))
                    .OrderByDescending(c => c.GetParameters().Count(p => IsRegistered(p.ParameterType)))
                    .ThenBy(c => c.GetParameters().Count(p => !IsRegistered(p.ParameterType) && !p.HasDefaultValue))
                    .ThenByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault();
                if (ctor == null)
                    throw new ContainerException($"Unable to resolve {type}: no public constructor has all its parameters resolvable.");
                var args = ctor.GetParameters()
                    .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                    .ToArray();
                try
                {
                    return ctor.Invoke(args);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
            }
            finally
            {
                _resolving.Remove(type);
            }
        }
    }
}
