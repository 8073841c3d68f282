/*
 * Button row that opens the program synchronizer QA screen through an async command.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingsProgramSynchronizerItem : BaseButtonSettingItem
    {
        public SettingsProgramSynchronizerItem()
        {
            ButtonText = "Program Synchronizer";
        }

        public override ICommand ClickCommand
        {
            get
            {
                // A new command is created each time ClickCommand is read, so each binding that
                // re-reads it gets a separate instance.
                return new AlbevanAsyncCommand(async () =>
                {
                    // Awaiting here lets AlbevanAsyncCommand see the whole navigation as a single
                    // task.
                    await NavigationService.Navigate<QAProgramSynchronizerViewModel>();
                });
            }
        }
    }
}
