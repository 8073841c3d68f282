/*
 * A QA settings entry drawn as a button labelled "Android Request Rating". A tap navigates to
 * QARequestRatingFeatureViewModel.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Core.Resources;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingAndroidRequestRatingItem : BaseButtonSettingItem
    {
        public SettingAndroidRequestRatingItem()
        {
            ButtonText = "Android Request Rating";
        }
               

        /// <summary>
        /// Expression-bodied, so every read of ClickCommand builds a new command object.
        /// </summary>
        public override ICommand ClickCommand => new AlbevanCommand(() =>
        {
            NavigationService.Navigate<QARequestRatingFeatureViewModel>();
        });
       
    }
}
