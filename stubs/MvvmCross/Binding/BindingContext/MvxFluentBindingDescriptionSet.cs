// Stands in for MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<TOwningTarget, TSource>:
// bindings of an owner's targets to its data context (of type TSource), applied together.
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<Action> _applyActions = new List<Action>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// A binding whose target is the owner itself.
        /// </summary>
        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
        {
            return Bind(_owner);
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _applyActions.Add(description.Apply);
            return description;
        }

        public void Apply()
        {
            foreach (var apply in _applyActions)
            {
                apply();
            }

            _applyActions.Clear();
        }
    }
}
