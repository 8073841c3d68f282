// Stands in for MvvmCross.Core.ViewModels.MvxObservableCollection<T>: an ObservableCollection that
// can take many items with one Reset notification.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MvvmCross.Core.ViewModels
{
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            // A null items throws NullReferenceException here. MvvmCross's AddRange throws
            // ArgumentNullException.
            foreach (var item in items)
            {
                Items.Add(item);
            }

            RaiseReset();
        }

        public void ReplaceWith(IEnumerable<T> items)
        {
            var newItems = new List<T>(items);
            Items.Clear();
            foreach (var item in newItems)
            {
                Items.Add(item);
            }

            RaiseReset();
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
