/*
 * Switch row bound to QASettings.IsCardioHeartRateOn; toggling writes the flag before the property
 * change is raised.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioHRItem : BaseSwitchSettingItem
    {
        private bool _value;

        public SettingCardioHRItem()
        {
            Name = "Mock Cardio HR";
            // Calling the setter here writes the stored flag back to itself, so building the row
            // does not change the setting.
            Value = Core.QASettings.IsCardioHeartRateOn;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                Core.QASettings.IsCardioHeartRateOn = value;
                SetProperty(ref _value, value);
            }
        }
    }
}
