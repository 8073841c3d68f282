// Stands in for MvvmCross.Binding.BindingContext.IMvxBindingContext and IMvxBindingContextOwner: a
// view's data context and the bindings that follow it.
using System;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;

        /// <summary>
        /// Runs the action once there is a data context (at once when there is one).
        /// </summary>
        void DelayBind(Action action);

        /// <summary>
        /// The binding gets the data context now and on each change.
        /// </summary>
        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void ClearBindings(object target);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}
