/*
 * Messenger message delivering an updated IMember to subscribers; Member can still be replaced
 * after construction.
 */
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Messages
{
    public class MemberUpdatedMessage : MvxMessage
    {

        public MemberUpdatedMessage(
            object sender, 
            IMember updatedMember) : base(sender)
        {
            Member = updatedMember;
        }

        public IMember Member { get; set; }
    }
}
