// Stands in for MvvmCross.Plugins.Messenger.MvxSubscriptionToken: holds a subscription's delivery
// action. The messenger holds the action only weakly, so the subscription lives while the token is
// referenced; Dispose ends it at once.
using System;

namespace MvvmCross.Plugins.Messenger
{
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly object _deliveryAction;
        private Action _unsubscribe;

        internal MvxSubscriptionToken(Guid id, object deliveryAction, Action unsubscribe)
        {
            Id = id;
            _deliveryAction = deliveryAction;
            _unsubscribe = unsubscribe;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            _unsubscribe?.Invoke();
            _unsubscribe = null;
        }
    }
}
