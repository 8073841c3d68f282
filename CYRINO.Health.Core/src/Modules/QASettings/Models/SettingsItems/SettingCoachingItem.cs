/*
 * Switch row bound to QASettings.IsMockCoachingOn.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCoachingItem : BaseSwitchSettingItem
    {
        private bool _value;
        public SettingCoachingItem()
        {
            Name = "Mock Coaching";
            // Routing the stored value through the setter writes it back to QASettings, so the
            // flag and the switch start out in agreement.
            Value = Core.QASettings.IsMockCoachingOn;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                Core.QASettings.IsMockCoachingOn = value;
                SetProperty(ref _value, value);
            }
        }
    }
}
