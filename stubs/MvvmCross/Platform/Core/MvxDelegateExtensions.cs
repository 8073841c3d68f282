// Stands in for MvvmCross.Platform.Core.MvxDelegateExtensionMethods: raising an event, with or without a value.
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

        /// <summary>
        /// Raises the event, when it has handlers, with empty event args.
        /// </summary>
        public static void Raise(this EventHandler eventHandler, object sender)
        {
            eventHandler?.Invoke(sender, EventArgs.Empty);
        }
    }
}
