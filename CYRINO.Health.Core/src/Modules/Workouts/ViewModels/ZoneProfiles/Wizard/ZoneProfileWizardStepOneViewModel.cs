/*
 * First page of the zone profile wizard, offering two ways forward: enter the zones directly, or
 * be guided further. ReadyToEnterCommand opens ZoneProfileEnterZonesViewModel, and GuideMeCommand
 * opens ZoneProfileWizardStepTwoViewModel. This page has no back command of its own;
 * ZoneProfileSaveViewModel names it when it replaces the wizard with the overview.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard
{
    public class ZoneProfileWizardStepOneViewModel : AlbevanViewModel
    {
        public ICommand ReadyToEnterCommand { get; private set; }
        public ICommand GuideMeCommand { get; private set; }
        /// <summary>
        /// Two option labels in the same order as the commands above: the ready-to-enter choice
        /// first, the guide-me choice second.
        /// </summary>
        public List<string> Source { get; private set; }

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
        };

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17,
        };


        public ZoneProfileWizardStepOneViewModel()
        {
            // The " Step 1" suffix tells this page apart in analytics, because all wizard pages
            // share the same CreateProfile display title.
            AnalyticsTitle = AppRes.Strings.CreateProfile + " Step 1";
            DisplayTitle = AppRes.Strings.CreateProfile;

            ReadyToEnterCommand = new AlbevanCommand(ReadyToEnter);
            GuideMeCommand = new AlbevanCommand(GuideMe);

            Source = new List<string>
            {
                AppRes.Strings.YesReadyToEnter,
                AppRes.Strings.GuideMe,
            };
        }

        private void ReadyToEnter()
        {
            NavigationService.Navigate<ZoneProfileEnterZonesViewModel>();
        }

        private void GuideMe()
        {
            NavigationService.Navigate<ZoneProfileWizardStepTwoViewModel>();
        }
    }
}
