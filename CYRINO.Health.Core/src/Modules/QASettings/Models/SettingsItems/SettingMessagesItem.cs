/*
 * Switch row bound to QASettings.IsMockMessagesOn.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingMessagesItem : BaseSwitchSettingItem
    {
        private bool _value;
        public SettingMessagesItem()
        {
            Name = "Mock Messages";
            // The initial value comes from the stored flag and is written back through the setter,
            // so construction changes no state.
            Value = Core.QASettings.IsMockMessagesOn;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                Core.QASettings.IsMockMessagesOn = value;
                SetProperty(ref _value, value);
            }
        }

    }
}
