// Stands in for MvvmCross.Plugins.Messenger.MvxMessengerHub: keeps, per message type, weak references
// to the delivery actions (their tokens hold them), and on Publish delivers to every live subscription
// of the message's type or a base of it, dropping those whose token is gone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugins.Messenger
{
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, WeakReference>> _subscriptions = new Dictionary<Type, Dictionary<Guid, WeakReference>>();
        private readonly object _lock = new object();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction)
            where TMessage : MvxMessage
        {
            if (deliveryAction == null)
            {
                throw new ArgumentNullException(nameof(deliveryAction));
            }

            var id = Guid.NewGuid();
            Action<MvxMessage> deliver = message => deliveryAction((TMessage)message);
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var forType))
                {
                    forType = new Dictionary<Guid, WeakReference>();
                    _subscriptions[typeof(TMessage)] = forType;
                }

                forType[id] = new WeakReference(deliver);
            }

            return new MvxSubscriptionToken(id, deliver, () => Remove(typeof(TMessage), id));
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken)
            where TMessage : MvxMessage
        {
            if (subscriptionToken != null)
            {
                Remove(typeof(TMessage), subscriptionToken.Id);
            }
        }

        public void Publish<TMessage>(TMessage message)
            where TMessage : MvxMessage
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            var messageType = message.GetType();
            var deliveries = new List<Action<MvxMessage>>();
            lock (_lock)
            {
                // Subscriptions to the message's own type and to any base type of it get it here;
                // MvvmCross looks up only the one type it is published as.
                foreach (var pair in _subscriptions.Where(p => p.Key.IsAssignableFrom(messageType)))
                {
                    foreach (var subscription in pair.Value.ToList())
                    {
                        if (subscription.Value.Target is Action<MvxMessage> deliver)
                        {
                            deliveries.Add(deliver);
                        }
                        else
                        {
                            pair.Value.Remove(subscription.Key);
                        }
                    }
                }
            }

            foreach (var deliver in deliveries)
            {
                deliver(message);
            }
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var forType))
                {
                    forType.Remove(id);
                }
            }
        }
    }
}
