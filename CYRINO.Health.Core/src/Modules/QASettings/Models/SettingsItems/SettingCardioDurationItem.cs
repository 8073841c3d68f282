/*
 * Switch row that mirrors the QASettings flag IsMockCardioDurationOn and writes the flag on every
 * toggle.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioDurationItem : BaseSwitchSettingItem
    {
        private bool _value;

        public SettingCardioDurationItem()
        {
            Name = "Mock Cardio Duration";
            // Going through the setter writes the stored flag back to itself, so building the row
            // leaves the setting as it was.
            Value = Core.QASettings.IsMockCardioDurationOn;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                Core.QASettings.IsMockCardioDurationOn = value;
                SetProperty(ref _value, value);
            }
        }
    }
}
