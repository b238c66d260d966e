// Stand-in for Prism (Prism.Core/Prism.Forms packages): BindableBase and the view -> view model lookup.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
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
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    // View model for a view: the one registered with RegisterForNavigation<TView, TViewModel>, else Prism's convention:
    // the view's full name with ".Views." replaced by ".ViewModels." plus "Model" when the name ends in "View", else plus
    // "ViewModel" (HomePage -> HomePageViewModel, QuickLinksView -> QuickLinksViewModel), in the view's assembly.
    internal static class ViewModelLocationProvider
    {
        private static readonly ConcurrentDictionary<Type, Type> Registered = new ConcurrentDictionary<Type, Type>();

        public static void Register(Type viewType, Type viewModelType) => Registered[viewType] = viewModelType;

        public static Type GetViewModelType(Type viewType)
        {
            if (Registered.TryGetValue(viewType, out var registered))
                return registered;
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var suffix = viewName.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel";
            return viewType.Assembly.GetType(viewName + suffix, false);
        }
    }
}
