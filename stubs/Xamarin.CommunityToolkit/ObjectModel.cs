// Stand-in for Xamarin.CommunityToolkit (Xamarin.CommunityToolkit package): ObservableObject, ObservableRangeCollection, AsyncCommand.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.CommunityToolkit.ObjectModel
{
    // The app's models derive from it and use none of its members.
    public abstract class ObservableObject
    {
    }

    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        // Adds every item, then raises one Reset notification.
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            CheckReentrancy();
            var added = false;
            foreach (var item in collection)
            {
                Items.Add(item);
                added = true;
            }
            if (!added)
                return;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Listeners get Reset, never the added items; the toolkit's default Add mode reports
            // the new items and their start index.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    // Execute starts the task and does not wait for it (an exception stays in the task).
    public class AsyncCommand<T> : ICommand
    {
        readonly Func<T, Task> _execute;

        public AsyncCommand(Func<T, Task> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => _ = _execute(parameter is T value ? value : default);

        public Task ExecuteAsync(T parameter) => _execute(parameter);
    }
}
