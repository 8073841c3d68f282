// Stands in for MvvmCross.Platform.Core.MvxDelegateExtensionMethods: raising a value event.
using System;

namespace MvvmCross.Platform.Core
{
    public static class MvxDelegateExtensions
    {
        /// <summary>
        /// Raises the event, when it has handlers, with the value wrapped in MvxValueEventArgs.
        /// </summary>
        public static void Raise<T>(this EventHandler<MvxValueEventArgs<T>> eventHandler, object sender, T value)
        {
            eventHandler?.Invoke(sender, new MvxValueEventArgs<T>(value));
        }
    }
}
