/*
 * Switch row that, when switched on, sets the QA setting IsMockHasNotHealthAssessmentSet and
 * removes the HealthAssessmentCompleted flag for the current member in the mock login service.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingHasHealthAssessment : BaseSwitchSettingItem
    {
        private readonly LoginServiceMockHealth _loginServiceMockHealth;
        private bool _value;

        public SettingHasHealthAssessment()
        {
            // The resolved login service must be a LoginServiceMockHealth; any other
            // implementation makes this cast throw InvalidCastException.
            _loginServiceMockHealth = (LoginServiceMockHealth) Mvx.Resolve<ILoginService>();
            Name = "Has NOT Health Assessment";
            Value = Core.QASettings.IsMockHasNotHealthAssessmentSet ?? false;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                // Off is stored as null rather than false, so the nullable setting only ever holds
                // null or true. A stored true also reruns the flag removal when the row is
                // constructed.
                Core.QASettings.IsMockHasNotHealthAssessmentSet = null;
                if (value)
                {
                    Core.QASettings.IsMockHasNotHealthAssessmentSet = true;
                    _loginServiceMockHealth.RemoveMemberActivityStateFlag(MemberActivityState.HealthAssessmentCompleted, _loginServiceMockHealth.CurrentMember.PartyId);
                }
                SetProperty(ref _value, value);
            }
        }
    }
}
