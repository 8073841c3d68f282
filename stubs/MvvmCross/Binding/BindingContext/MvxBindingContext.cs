// Stands in for MvvmCross.Binding.BindingContext.MvxBindingContext. Clearing the bindings of a target
// also sets its [MvxSetToNullAfterBinding] properties to null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        private readonly List<Action> _delayedActions = new List<Action>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public virtual object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                {
                    return;
                }

                _dataContext = value;
                OnDataContextChange();
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataContextChange()
        {
            foreach (var binding in _bindings.Select(pair => pair.Value).ToList())
            {
                binding.DataContext = _dataContext;
            }

            RunDelayedActions();
        }

        public void DelayBind(Action action)
        {
            _delayedActions.Add(action);
            RunDelayedActions();
        }

        private void RunDelayedActions()
        {
            if (_dataContext == null)
            {
                return;
            }

            var actions = _delayedActions.ToList();
            _delayedActions.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
            binding.DataContext = _dataContext;
        }

        public void ClearBindings(object target)
        {
            var forTarget = _bindings.Where(pair => ReferenceEquals(pair.Key, target)).ToList();
            foreach (var pair in forTarget)
            {
                _bindings.Remove(pair);
                pair.Value.Dispose();
            }

            SetToNullAfterBinding(target);
        }

        public void ClearAllBindings()
        {
            foreach (var target in _bindings.Select(pair => pair.Key).Distinct().ToList())
            {
                ClearBindings(target);
            }
        }

        private static void SetToNullAfterBinding(object target)
        {
            var properties = target?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetCustomAttribute<MvxSetToNullAfterBindingAttribute>(true) != null);
            foreach (var property in properties ?? Enumerable.Empty<PropertyInfo>())
            {
                property.SetValue(target, null);
            }
        }
    }
}
