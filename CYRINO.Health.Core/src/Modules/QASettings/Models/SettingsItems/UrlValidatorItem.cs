/*
 * Button row that opens the URL validation QA screen.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class UrlValidatorItem : BaseButtonSettingItem
    {
        public UrlValidatorItem()
        {
            ButtonText = "URL validation";
        }

        public override ICommand ClickCommand
        {
            get
            {
                // Each read builds a new command whose async lambda completes when the navigation
                // task completes.
                return new AlbevanAsyncCommand(async () => await NavigationService.Navigate<QAUrlValidatorViewModel>());
            }
        }
    }
}
