/*
 * Switch row that sets or clears the mock authorization status InvalidCredentials.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingInvalidCredentialsItem : BaseSwitchSettingItem
    {
        private bool _value;
        public SettingInvalidCredentialsItem()
        {
            Name = "Invalid Credentials";
            Value = Core.QASettings.MockAuthStatus == AuthorizationStatus.InvalidCredentials;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                // The status is reset to null first, so switching off clears whatever status is
                // stored. Because the constructor calls this setter with false when any other
                // status is stored, building the row also clears that status.
                Core.QASettings.MockAuthStatus = null;
                if (value)
                {
                    Core.QASettings.MockAuthStatus = AuthorizationStatus.InvalidCredentials;
                }
                SetProperty(ref _value, value);
            }
        }
    }
}
