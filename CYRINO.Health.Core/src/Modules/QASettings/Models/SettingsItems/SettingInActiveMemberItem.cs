/*
 * Switch row for the nullable QA setting IsMockInActiveMemberSet.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingInActiveMemberItem : BaseSwitchSettingItem
    {
        private bool _value;

        public SettingInActiveMemberItem()
        {
            Name = "Is InActive?";
            Value = Core.QASettings.IsMockInActiveMemberSet ?? false;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                // Clearing first means off is kept as null, never false. The constructor reads
                // null as false through ??, so a stored false becomes null the first time the row
                // is built.
                Core.QASettings.IsMockInActiveMemberSet = null;
                if (value)
                {
                    Core.QASettings.IsMockInActiveMemberSet = true;
                }
                SetProperty(ref _value, value);
            }
        }
    }
}
