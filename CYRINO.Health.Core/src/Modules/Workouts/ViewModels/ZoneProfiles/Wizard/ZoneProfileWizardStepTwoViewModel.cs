/*
 * Second page of the wizard, reached from the guide-me choice on step one. It offers two paths:
 * ConfidentAtCommand opens ZoneProfileEnterATViewModel, and GuideMeCommand opens
 * ZoneProfileEnterAgeViewModel. BackToOverviewCommand closes this page.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAT;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAge;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard
{
    public class ZoneProfileWizardStepTwoViewModel : AlbevanViewModel
    {
        /// <summary>
        /// Option labels in the same order as ConfidentAtCommand and GuideMeCommand.
        /// </summary>
        public List<string> Source { get; private set; }
        public ICommand ConfidentAtCommand { get; private set; }
        public ICommand GuideMeCommand { get; private set; }
        public ICommand BackToOverviewCommand { get; private set; }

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

        public ZoneProfileWizardStepTwoViewModel()
        {
            // Only the analytics title carries the step number; the display title is the same as
            // on the other wizard pages.
            AnalyticsTitle = AppRes.Strings.CreateProfile + " Step 2";
            DisplayTitle = AppRes.Strings.CreateProfile;

            ConfidentAtCommand = new AlbevanCommand(ConfidentAt);
            GuideMeCommand = new AlbevanCommand(GuideMe);
            // Calls Close on this view model alone, unlike the save step, which replaces the first
            // wizard step.
            BackToOverviewCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });

            Source = new List<string>
            {
                AppRes.Strings.YesConfidentKnowAT,
                AppRes.Strings.GuideMeOneMoreTime,
            };
        }

        private void ConfidentAt()
        {
            NavigationService.Navigate<ZoneProfileEnterATViewModel>();
        }

        private void GuideMe()
        {
            NavigationService.Navigate<ZoneProfileEnterAgeViewModel>();
        }
    }
}
