/*
 * Messenger message carrying the key of the profile chosen in the overview list, published just
 * before that screen closes.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared
{
    public class ZoneProfileSelectedMessage : MvxMessage
    {
        public string Key { get; private set; }

        public ZoneProfileSelectedMessage(object sender, string profileKey) : base(sender)
        {
            Key = profileKey;
        }
    }
}
