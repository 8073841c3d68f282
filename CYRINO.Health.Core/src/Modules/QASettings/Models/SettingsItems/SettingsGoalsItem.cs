/*
 * Button row that opens the goals QA screen.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingsGoalsItem : BaseButtonSettingItem
    {
        public SettingsGoalsItem()
        {
            ButtonText = "Goals QA screen";
        }
        public override ICommand ClickCommand
        {
            get
            {
                // Returns a new async command on each read; the lambda passes the navigation
                // result to the command without awaiting it itself.
                return new AlbevanAsyncCommand(() => NavigationService.Navigate<QAGoalsViewModel>());
            }
        }
    }
}
