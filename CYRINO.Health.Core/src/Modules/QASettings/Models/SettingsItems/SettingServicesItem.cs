/*
 * Switch row that flips the app between the Prod and Dev configurations and logs the user out
 * after each change.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingServicesItem : BaseSwitchSettingItem
    {
        private bool _value;
        public SettingServicesItem()
        {
            Name = "PROD services";
            // Set on the field rather than through Value, so building the row neither changes the
            // configuration nor logs out.
            _value = AppSettings.AppConfiguration == Configurations.Prod;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                AppSettings.AppConfiguration = value ? Configurations.Prod : Configurations.Dev;
                SetProperty(ref _value, value);
                // Logout runs on every set, even when the value is unchanged, and only after the
                // new configuration is stored.
                Logout();
            }
        }

        private void Logout()
        {
            Mvx.Resolve<ILoginDataManager>().LogOut(false, "");
        }
    }
}
