/*
 * Button row that opens the Touch ID QA screen.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingTouchIDItem : BaseButtonSettingItem
    {
        public SettingTouchIDItem()
        {
            ButtonText = "Touch ID";
        }

        public override ICommand ClickCommand
        {
            get
            {
                // Each read of ClickCommand builds a new command, so no command state carries over
                // from an earlier read.
                return new AlbevanAsyncCommand(()=> NavigationService.Navigate<QASettingsTouchIDViewModel>());
            }
        }
    }
}
