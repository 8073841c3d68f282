/*
 * Text row for Constants.FrequencyMembershipUpdateTime, labelled in minutes.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingUpdateMembershipItem : BaseTextSettingItem
    {
        public SettingUpdateMembershipItem()
        {
            Name = "Membership, min";
        }
        public override string Value
        {
            get { return Constants.FrequencyMembershipUpdateTime.ToString(); }
            set
            {
                int n;
                // Only int input is accepted; "abc" is dropped silently, and the getter keeps
                // returning the previous value.
                if (int.TryParse(value, out n))
                {
                    Constants.FrequencyMembershipUpdateTime = n;
                    RaisePropertyChanged(() => Value);
                }
            }
        }
    }
}
