// Stands in for MvvmCross.Plugins.Messenger.MvxMessage: the base of messenger messages.
namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
