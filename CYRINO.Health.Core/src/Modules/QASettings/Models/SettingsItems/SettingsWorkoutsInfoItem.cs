/*
 * Button row that opens the workouts info QA screen.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingsWorkoutsInfoItem : BaseButtonSettingItem
    {
        public SettingsWorkoutsInfoItem()
        {
            ButtonText = "Workouts info";
        }
        public override ICommand ClickCommand
        {
            get
            {
                // The async lambda awaits navigation, so the command's task completes only when
                // Navigate's task does.
                return new AlbevanAsyncCommand(async () => await NavigationService.Navigate<QAWorkoutsInfoViewModel>());
            }
        }
    }
}
