// Stand-in for Prism (Prism.Core/Prism.Forms packages): BindableBase and the view -> view model lookup.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
    }

    // View model for a view: the one registered with RegisterForNavigation/RegisterDialog<TView, TViewModel>, else
    // Prism's convention: the view's full name with ".Views." replaced by ".ViewModels." plus "Model" when the name ends
    // in "View", else plus "ViewModel" (HomePage -> HomePageViewModel, QuickLinksView -> QuickLinksViewModel), looked up in
    // the view's assembly; when no type has that full name, a type of that simple name anywhere in the view's
    // assembly is taken if it is the only one.
    internal static class ViewModelLocationProvider
    {
        private static readonly ConcurrentDictionary<Type, Type> Registered = new ConcurrentDictionary<Type, Type>();
        private static readonly ConcurrentDictionary<Assembly, ILookup<string, Type>> TypesByName = new ConcurrentDictionary<Assembly, ILookup<string, Type>>();

        public static void Register(Type viewType, Type viewModelType) => Registered[viewType] = viewModelType;

        public static Type GetViewModelType(Type viewType)
        {
            if (Registered.TryGetValue(viewType, out var registered))
                return registered;
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var suffix = viewName.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel";
            var assembly = viewType.Assembly;
            var exact = assembly.GetType(viewName + suffix, false);
            if (exact != null)
                return exact;
            var simpleName = viewType.Name + suffix;
            var candidates = TypesByName.GetOrAdd(assembly, a => LoadableTypes(a).Where(t => t.IsClass && !t.IsAbstract).ToLookup(t => t.Name))[simpleName].ToList();
            return candidates.Count == 1 ? candidates[0] : null;
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
