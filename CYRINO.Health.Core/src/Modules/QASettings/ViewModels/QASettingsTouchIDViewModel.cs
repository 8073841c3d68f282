/*
 * A QA screen for testing biometric authentication. The ITouchIDService is resolved only on iOS,
 * so on other platforms the service stays null and InitData is skipped. On iOS, each appearance
 * sets the button text from BiometryEnable. A tap awaits BiometryAuthenticate and writes the
 * outcome to LabelText.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.QASettings.Enums;
using CYRINO.Health.Core.Modules.QASettings.Models.Business;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class QASettingsTouchIDViewModel : AlbevanViewModel
    {
        private ITouchIDService _touchService;
        public QASettingsTouchIDViewModel()
        {
            DisplayTitle = "QA Settings Touch ID";

            if (AppRes.Platform == PlatformType.iOS)
            {
                _touchService = Mvx.Resolve<ITouchIDService>();
            }
        }
        public override void ScreenAppearing()
        {
            base.ScreenAppearing();
            // This guard matches the one in the constructor: InitData dereferences _touchService,
            // which is null off iOS.
            if (AppRes.Platform == PlatformType.iOS)
            {
                InitData();
            }
        }

        private string _buttonText;
        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }

        private string _labelText;
        public string LabelText
        {
            get => _labelText;
            set => SetProperty(ref _labelText, value);
        }

         

        private void InitData()
        {
           
            // Sets the button text only; the button stays tappable in both branches.
            if (_touchService.BiometryEnable())
            {
                ButtonText = "Auth by Biometry";
            }
            else 
            {
                ButtonText = "Biometry Disable";
            }
        }

        /// <summary>
        /// A new async command is built on every read of this property.
        /// </summary>
        public ICommand ClickCommand
        {
            get => new AlbevanAsyncCommand(async () =>
            {
                // On a platform other than iOS the service is null, so the tap reports failure.
                if (_touchService != null && await _touchService.BiometryAuthenticate())
                {
                    LabelText = "Auth Success";
                }
                else
                {
                    LabelText = "Auth Failed";
                }
            });
        }
        /// <summary>
        /// Reuses the shared primary button style.
        /// </summary>
        public XStyle ButtonStyle
        {
            get => AppRes.StyleGuide.PrimaryButtonStyle;
        }       
    }
}
