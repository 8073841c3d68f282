/*
 * Text row for Constants.FrequencyMessagesUpdateTime, labelled in minutes.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingUpdateMessagesItem : BaseTextSettingItem
    {
        public SettingUpdateMessagesItem()
        {
            Name = "Messages, min";
        }
        public override string Value
        {
            get { return Constants.FrequencyMessagesUpdateTime.ToString(); }
            set
            {
                int n;
                // Values outside the int range, such as "3000000000", fail TryParse and are
                // ignored like any other non-number.
                if (int.TryParse(value, out n))
                {
                    Constants.FrequencyMessagesUpdateTime = n;
                    RaisePropertyChanged(() => Value);
                }
            }
        }
    }
}
