/*
 * Message with no payload, telling subscribers that stored zone profiles changed so lists can
 * reload.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared
{
    public class ZoneProfilesUpdatedMessage : MvxMessage
    {
        public ZoneProfilesUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
