/*
 * Text row that edits the mock login service's LTBucks count and then announces that the member
 * changed.
 */
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingLtBucksCountItem : BaseTextSettingItem
    {
        private readonly LoginServiceMockHealth _loginServiceMockHealth;
        private string _value;

        public SettingLtBucksCountItem()
        {
            Name = "LTBucks Count";
            _loginServiceMockHealth = (LoginServiceMockHealth)Mvx.Resolve<ILoginService>();
            // Assigned to the field directly, so building the row publishes nothing and starts no
            // refresh.
            _value = _loginServiceMockHealth.NumberOfLTBuks.ToString();
        }
        public override string Value
        {
            get { return _value; }
            set
            {
                int n;
                if (int.TryParse(value, out n))
                {
                    // The count is stored before the message is published and before the refresh,
                    // which is called without awaiting. _value keeps the raw text, so " 7 " is
                    // shown as typed while the service holds 7.
                    _loginServiceMockHealth.NumberOfLTBuks = n;
                   SetProperty(ref _value, value);
                    Mvx.Resolve<IMvxMessenger>().Publish(new MemberUpdatedMessage(this, Mvx.Resolve<ILoginService>().CurrentMember));
                    Mvx.Resolve<ILoginService>().RefreshCurrentMemberAsync();
                }
            }
        }
    }
}
