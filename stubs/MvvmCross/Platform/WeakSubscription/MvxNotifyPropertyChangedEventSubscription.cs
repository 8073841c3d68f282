// Stands in for MvvmCross.Platform.WeakSubscription.MvxNotifyPropertyChangedEventSubscription and
// MvxNamedNotifyPropertyChangedEventSubscription<T>: weak PropertyChanged listeners, for all
// properties or for one named property (a change of all properties, empty name, counts too).
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MvvmCross.Platform.WeakSubscription
{
    public class MvxNotifyPropertyChangedEventSubscription : MvxWeakEventSubscription<INotifyPropertyChanged, PropertyChangedEventArgs>
    {
        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> targetEventHandler)
            : base(source, typeof(INotifyPropertyChanged).GetEvent(nameof(INotifyPropertyChanged.PropertyChanged)), targetEventHandler)
        {
        }
    }

    public class MvxNamedNotifyPropertyChangedEventSubscription<T> : MvxWeakEventSubscription<INotifyPropertyChanged, PropertyChangedEventArgs>
    {
        private readonly string _propertyName;

        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> targetEventHandler)
            : this(source, MemberName(property), targetEventHandler)
        {
        }

        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, string propertyName, EventHandler<PropertyChangedEventArgs> targetEventHandler)
            : base(source, typeof(INotifyPropertyChanged).GetEvent(nameof(INotifyPropertyChanged.PropertyChanged)), targetEventHandler)
        {
            _propertyName = propertyName;
        }

        protected override bool ShouldDeliver(PropertyChangedEventArgs e)
        {
            return string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _propertyName;
        }

        private static string MemberName(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (body as MemberExpression)?.Member.Name
                   ?? throw new ArgumentException("Property expression must name a property, as in () => Property", nameof(property));
        }
    }
}
