// Stands in for MvvmCross.Platform.WeakSubscription.MvxWeakSubscriptionExtensionMethods: WeakSubscribe
// on INotifyPropertyChanged (all or one property), INotifyCollectionChanged, ICommand and any event
// by name. Each returns the subscription; disposing it stops the handler.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace MvvmCross.Platform.WeakSubscription
{
    public static class MvxWeakSubscriptionExtensionMethods
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            return new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);
        }

        public static MvxNamedNotifyPropertyChangedEventSubscription<TProperty> WeakSubscribe<TSource, TProperty>(
            this TSource source, Expression<Func<TProperty>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
            where TSource : class, INotifyPropertyChanged
        {
            return new MvxNamedNotifyPropertyChangedEventSubscription<TProperty>(source, property, eventHandler);
        }

        public static MvxWeakEventSubscription<INotifyCollectionChanged, NotifyCollectionChangedEventArgs> WeakSubscribe(
            this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
        {
            return new MvxWeakEventSubscription<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>(
                source, nameof(INotifyCollectionChanged.CollectionChanged), eventHandler);
        }

        public static MvxWeakEventSubscription<ICommand, EventArgs> WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler)
        {
            return new MvxWeakEventSubscription<ICommand, EventArgs>(source, nameof(ICommand.CanExecuteChanged), eventHandler);
        }

        public static MvxWeakEventSubscription<TSource, EventArgs> WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler eventHandler)
            where TSource : class
        {
            return new MvxWeakEventSubscription<TSource, EventArgs>(source, eventName, eventHandler);
        }
    }
}
