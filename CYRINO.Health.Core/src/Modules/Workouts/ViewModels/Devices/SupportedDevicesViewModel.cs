/*
 * Backs a page about supported devices, whose only action opens a fixed web page in the platform
 * browser. ExternalDevicesPairViewModel opens it with empty Parameters. Its Results type holds no
 * data, so closing the page passes nothing back.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.WebBrowser;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices
{
    [BottomNavigation(TabBarType.Training)]
    public class SupportedDevicesViewModel : AlbevanViewModelResult<SupportedDevicesViewModel.Parameters, SupportedDevicesViewModel.Results>
    {
        /// <summary>
        /// The only address this page opens, used by SupportedDevicesCommand.
        /// </summary>
        private const string Url = @"https://shop.example/products/wearables?type=bluetooth-heart-rate";

        private readonly IMvxWebBrowserTask _webBrowser;

        public XStyle Caption1WhiteStyle { get; } = new XStyle
        {
            Text =  AppRes.ColorGuide.White,
            Text_Pressed =  AppRes.ColorGuide.White,
            Text_Disabled =  AppRes.ColorGuide.White,
            Background =  AppRes.ColorGuide.Transparent,
            Background_Pressed =  AppRes.ColorGuide.Transparent,
            Background_Disabled =  AppRes.ColorGuide.Transparent,
            Font =  FontType.RobotoSlab_Light,
            Size = 12
        };

        public XStyle Body1Style { get; } = new XStyle
        {
            Text =  AppRes.ColorGuide.Gray4,
            Text_Pressed =  AppRes.ColorGuide.Gray4,
            Text_Disabled =  AppRes.ColorGuide.Gray7,
            Background =  AppRes.ColorGuide.Transparent,
            Background_Pressed =  AppRes.ColorGuide.Transparent,
            Background_Disabled =  AppRes.ColorGuide.Transparent,
            Font =  FontType.System_Regular,
            Size = 14
        };

        /// <summary>
        /// Taken from the app style guide, unlike the other styles, which are built here.
        /// </summary>
        public XStyle PrimaryButtonStyle { get; } = AppRes.StyleGuide.PrimaryButtonStyle;

        public SupportedDevicesViewModel(IMvxWebBrowserTask browserTask)
        {
            _webBrowser = browserTask;
            AnalyticsTitle = "Supported Devices";
            DisplayTitle = "Supported Devices";
        }

        private AlbevanCommand _supportedDevicesCommand;
        /// <summary>
        /// Created on first read and reused afterwards. Each time it runs, it hands Url to the
        /// injected IMvxWebBrowserTask.
        /// </summary>
        public ICommand SupportedDevicesCommand => _supportedDevicesCommand
            ?? (_supportedDevicesCommand = new AlbevanCommand(() => _webBrowser.ShowWebPage(Url)));

        public class Parameters : AlbevanViewModelParameter { }

        /// <summary>
        /// Empty, because this page returns no choice to its caller.
        /// </summary>
        public class Results { }
    }
}
