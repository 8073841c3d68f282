// Stands in for MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry, its
// RegisterCustomBindingFactory extension and the registry itself: custom target bindings by name for
// a target type (and the types derived from it); any other name binds the target's property of that name,
// or its EventHandler event of that name to a command.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory);

        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TTarget>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TTarget, IMvxTargetBinding> creator)
            where TTarget : class
        {
            registry.RegisterFactory(typeof(TTarget), customName, target => creator((TTarget)target));
        }
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> _factories = new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();

        public void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory)
        {
            _factories[(targetType, targetName)] = factory;
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName))
            {
                return false;
            }

            var targetType = target.GetType();
            for (var type = targetType; type != null; type = type.BaseType)
            {
                if (_factories.TryGetValue((type, targetName), out var factory))
                {
                    binding = factory(target);
                    return binding != null;
                }
            }

            var forInterface = targetType.GetInterfaces()
                .Select(i => _factories.TryGetValue((i, targetName), out var f) ? f : null)
                .FirstOrDefault(f => f != null);
            if (forInterface != null)
            {
                binding = forInterface(target);
                return binding != null;
            }

            var property = MvxPathSourceBinding.FindProperty(targetType, targetName);
            var targetEvent = targetType.GetEvent(targetName);
            if (property != null && property.CanWrite)
            {
                binding = new MvxPropertyInfoTargetBinding(target, property);
            }
            else if (targetEvent?.EventHandlerType == typeof(EventHandler))
            {
                binding = new MvxEventHandlerEventInfoTargetBinding(target, targetEvent);
            }

            return binding != null;
        }
    }
}
