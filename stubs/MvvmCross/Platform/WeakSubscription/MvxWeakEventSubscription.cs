// Stands in for MvvmCross.Platform.WeakSubscription.MvxWeakEventSubscription: listens to an event of
// a source while holding the listener's handler weakly, so the source does not keep the listener
// alive. Once the listener is collected the subscription removes itself; Dispose removes it at once.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace MvvmCross.Platform.WeakSubscription
{
    public class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable
        where TSource : class
    {
        private readonly WeakReference _source;
        private readonly EventInfo _event;
        private readonly WeakReference _target;
        private readonly Delegate _staticHandler;
        private readonly MethodInfo _method;
        private readonly Delegate _ourHandler;
        private bool _subscribed;

        public MvxWeakEventSubscription(TSource source, string eventName, Delegate targetHandler)
            : this(source, FindEvent(source, eventName), targetHandler)
        {
        }

        protected MvxWeakEventSubscription(TSource source, EventInfo sourceEvent, Delegate targetHandler)
        {
            _source = new WeakReference(source ?? throw new ArgumentNullException(nameof(source)));
            _event = sourceEvent;
            // A static handler has no listener object to watch, so it is kept as it is.
            _staticHandler = targetHandler.Target == null ? targetHandler : null;
            _target = targetHandler.Target == null ? null : new WeakReference(targetHandler.Target);
            _method = targetHandler.Method;
            var onEvent = typeof(MvxWeakEventSubscription<TSource, TEventArgs>)
                .GetMethod(nameof(OnSourceEvent), BindingFlags.Instance | BindingFlags.NonPublic);
            _ourHandler = Delegate.CreateDelegate(_event.EventHandlerType, this, onEvent);
            _event.AddEventHandler(source, _ourHandler);
            _subscribed = true;
        }

        private static EventInfo FindEvent(TSource source, string eventName)
        {
            return source?.GetType().GetEvent(eventName) ?? typeof(TSource).GetEvent(eventName)
                   ?? throw new ArgumentException($"{typeof(TSource).Name} has no event {eventName}", nameof(eventName));
        }

        /// <summary>
        /// Lets a subscription pass on only some of the events.
        /// </summary>
        protected virtual bool ShouldDeliver(TEventArgs e)
        {
            return true;
        }

        private void OnSourceEvent(object sender, TEventArgs e)
        {
            var target = _target?.Target;
            if (_staticHandler == null && target == null)
            {
                Dispose();
                return;
            }

            if (!ShouldDeliver(e))
            {
                return;
            }

            try
            {
                _method.Invoke(target, new[] { sender, (object)e });
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        public void Dispose()
        {
            if (!_subscribed)
            {
                return;
            }

            _subscribed = false;
            var source = _source.Target;
            if (source != null)
            {
                _event.RemoveEventHandler(source, _ourHandler);
            }
        }
    }
}
