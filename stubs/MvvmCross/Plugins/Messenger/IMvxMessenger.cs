// Stands in for MvvmCross.Plugins.Messenger.IMvxMessenger: publish/subscribe by message type.
using System;

namespace MvvmCross.Plugins.Messenger
{
    public interface IMvxMessenger
    {
        /// <summary>
        /// The action runs on the publishing thread for each published TMessage (or derived
        /// message) while the returned token is referenced.
        /// </summary>
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction)
            where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken)
            where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message)
            where TMessage : MvxMessage;
    }
}
