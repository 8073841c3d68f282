/*
 * Messenger message carrying the key of a deleted zone profile, together with the sender that
 * published it.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared
{
    public class ZoneProfileDeletedMessage : MvxMessage
    {
        public string Key { get; private set; }

        public ZoneProfileDeletedMessage(object sender,string profileKey)
            :base(sender)
        {
            Key = profileKey;
        }
    }
}
