/*
 * Button row that opens a chart screen chosen by platform.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingsChartItem : BaseButtonSettingItem
    {
        public SettingsChartItem()
        {
            ButtonText = "Open Chart view";
        }
        public override ICommand ClickCommand
        {
            get
            {
                return new AlbevanCommand(() =>
                {
                    // Android gets ChartViewModel and every other platform gets IOSChartViewModel;
                    // the synchronous command starts navigation without awaiting it.
                    if (AppRes.Platform == PlatformType.Android)
                        NavigationService.Navigate<ChartViewModel>();
                    else
                        NavigationService.Navigate<IOSChartViewModel>();
                });
            }
        }
    }
}
