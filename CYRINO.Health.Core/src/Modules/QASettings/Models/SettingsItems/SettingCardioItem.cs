/*
 * Button row that opens the cardio QA screen.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioItem : BaseButtonSettingItem
    {
        public SettingCardioItem()
        {
            ButtonText = "Cardio Workout";
        }
        public override ICommand ClickCommand
        {
            get
            {
                // A fresh command is built on each read of ClickCommand, and the lambda hands the
                // navigation result straight to the command instead of awaiting it inside.
                return new AlbevanAsyncCommand(()=> NavigationService.Navigate<QASettingsCardioViewModel>());
            }
        }
    }
}
