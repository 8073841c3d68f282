// Stands in for MvvmCross.Binding.Bindings.Source (the chained property source): reads and writes a
// dotted property path ("A.B.C") of a source object and raises Changed when any object along the path
// reports its step property changed (each listened to weakly).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.ExtensionMethods;
using MvvmCross.Platform.WeakSubscription;

namespace MvvmCross.Binding.Bindings
{
    public class MvxPathSourceBinding : IDisposable
    {
        private readonly object _source;
        private readonly string[] _steps;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public MvxPathSourceBinding(object source, string path)
        {
            _source = source;
            _steps = string.IsNullOrEmpty(path) || path == "."
                ? new string[0]
                : path.Split('.');
            Listen();
        }

        public event EventHandler Changed;

        /// <summary>
        /// False when an object along the path is null, lacks the property or its getter throws.
        /// </summary>
        public bool TryGetValue(out object value)
        {
            value = _source;
            foreach (var step in _steps)
            {
                var property = value == null ? null : FindProperty(value.GetType(), step);
                try
                {
                    value = property?.GetValue(value);
                }
                catch (TargetInvocationException)
                {
                    property = null;
                }

                if (property == null)
                {
                    value = null;
                    return false;
                }
            }

            return _source != null;
        }

        public void SetValue(object value)
        {
            if (_steps.Length == 0)
            {
                return;
            }

            object parent = _source;
            foreach (var step in _steps.Take(_steps.Length - 1))
            {
                parent = parent == null ? null : FindProperty(parent.GetType(), step)?.GetValue(parent);
            }

            var property = parent == null ? null : FindProperty(parent.GetType(), _steps[_steps.Length - 1]);
            if (property != null && property.CanWrite)
            {
                property.SetValue(parent, property.PropertyType.MakeSafeValueCore(value));
            }
        }

        private void Listen()
        {
            object current = _source;
            for (var i = 0; i < _steps.Length; i++)
            {
                if (current is INotifyPropertyChanged notifying)
                {
                    _subscriptions.Add(new MvxNamedNotifyPropertyChangedEventSubscription<object>(notifying, _steps[i], OnStepChanged));
                }

                // The last step's value is only read by TryGetValue, whose read may fail.
                var property = current == null || i == _steps.Length - 1 ? null : FindProperty(current.GetType(), _steps[i]);
                current = property?.GetValue(current);
            }
        }

        private void OnStepChanged(object sender, PropertyChangedEventArgs e)
        {
            // An object along the path may now be another one: listen again from the start.
            StopListening();
            Listen();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void StopListening()
        {
            foreach (var subscription in _subscriptions)
            {
                subscription.Dispose();
            }

            _subscriptions.Clear();
        }

        /// <summary>
        /// The most derived public property of that name (a 'new' property hides the base one).
        /// </summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }

            return type.GetInterfaces()
                .Select(i => i.GetProperty(name))
                .FirstOrDefault(p => p != null);
        }

        public void Dispose()
        {
            StopListening();
        }
    }
}
