/*
 * Switch row that turns the QA logger on or off through QaLogger.
 */
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingQaLogs : BaseSwitchSettingItem
    {
        private LoginServiceMockHealth _loginServiceMockHealth;
        private bool _value;

        public SettingQaLogs()
        {
            Name = "QA Logs";
            Value = QaLogger.IsEnabled;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                // The logger is switched before the property change is raised, so anything
                // reacting to the change runs after the logger is already in its new state.
                QaLogger.EnableQaLogger(value);
                SetProperty(ref _value, value);
            }
        }
    }
}
