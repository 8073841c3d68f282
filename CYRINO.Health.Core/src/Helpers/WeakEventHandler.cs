/*
 * Event handlers that hold their subscriber only weakly, so an event source keeps no subscriber
 * alive. Each stores the callback's method and a weak reference to its target. Handler rebuilds a
 * bound delegate on every raise.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Action = System.Action;

namespace CYRINO.Health.Core.Helpers
{
    [DebuggerNonUserCode]
    public class WeakEventHandler
    {
        protected readonly WeakReference TargetReference;
        protected readonly MethodInfo Method;

        public WeakEventHandler(EventHandler callback)
        {
            Method = callback.GetMethodInfo();
            // With trackResurrection true, the target stays reachable through finalization. A
            // static callback has no target, so Handler never calls it.
            TargetReference = new WeakReference(callback.Target, true);
        }

        [DebuggerNonUserCode]
        public void Handler(object sender, EventArgs e)
        {
            object target = TargetReference.Target;
            // Once the target has been collected, raises are ignored.
            if (target != null)
            {
                ((Action<object, EventArgs>)Method.CreateDelegate(typeof(Action<object, EventArgs>),
                    target))?.Invoke(sender, e);
            }
        }
    }

    [DebuggerNonUserCode]
    public class WeakEventHandler<TEventArgs> where TEventArgs : EventArgs
    {
        protected readonly WeakReference TargetReference;
        protected readonly MethodInfo Method;

        public WeakEventHandler(EventHandler<TEventArgs> callback)
        {
            Method = callback.GetMethodInfo();
            TargetReference = new WeakReference(callback.Target, true);
        }

        public void Handler(object sender, TEventArgs e)
        {
            object target = TargetReference.Target;
            if (target != null)
            {
                ((Action<object, TEventArgs>)Method.CreateDelegate(typeof(Action<object, TEventArgs>), target))?.Invoke(sender, e);
            }
        }
    }
}
