/*
 * Text row that edits the mock login service's visitor pass count, then publishes a member-updated
 * message and starts a member refresh.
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
    public class SettingVisitorPassesItem : BaseTextSettingItem
    {
        private readonly LoginServiceMockHealth _loginServiceMockHealth;
        private string _value;

        public SettingVisitorPassesItem()
        {
            Name = "Visitor Passes";
            // Requires the resolved ILoginService to be a LoginServiceMockHealth; otherwise the
            // cast throws InvalidCastException.
            _loginServiceMockHealth = (LoginServiceMockHealth)Mvx.Resolve<ILoginService>();
            _value = _loginServiceMockHealth.NumberOfVisitorPasses.ToString();
        }
        public override string Value
        {
            get { return _value; }
            set
            {
                int n;
                if (int.TryParse(value, out n))
                {
                    _loginServiceMockHealth.NumberOfVisitorPasses = n;
                    // _value keeps the raw text while the service gets the parsed int. The message
                    // carries CurrentMember as read before the refresh starts, and the refresh is
                    // called without awaiting.
                    SetProperty(ref _value, value);
                    Mvx.Resolve<IMvxMessenger>().Publish(new MemberUpdatedMessage(this, Mvx.Resolve<ILoginService>().CurrentMember));
                    Mvx.Resolve<ILoginService>().RefreshCurrentMemberAsync();
                }
            }
        }
    }
}
