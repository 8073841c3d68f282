/*
 * Messenger message carrying a notification count for a party id, with both values fixed at
 * construction.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Login.MvxMessages
{
    public class LocalNotificationMessage : MvxMessage
    {
        public int Count { get; }
        public int PartyId { get; }

        public LocalNotificationMessage(object sender, int count, int partyId) : base(sender)
        {
            Count = count;
            PartyId = partyId;
        }
    }
}
