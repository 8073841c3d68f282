/*
 * Prompt row shown when no goal is active. It has fixed copy and a button label, a badge icon
 * chosen by platform, and a tap that logs an analytics action and then opens goal category
 * selection.
 */
using MvvmCross.Platform;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Goals
{
    public class NoActiveGoalsItemViewModel : BaseListItemWithTitleViewModel
    {
        /// <summary>
        /// Resolved from the Mvx container on every read rather than stored, so the service is
        /// looked up each time the command runs.
        /// </summary>
        protected IAlbevanNavigationService NavigationService => Mvx.Resolve<IAlbevanNavigationService>();

        public NoActiveGoalsItemViewModel() : base()
        {
            Title = "You don’t have any goals set. Let’s change that! ";
            Text = "Create and track up to three.";
            ButtonText = "Set a Goal";
            // Android gets its own resource name for the badge, and every other platform gets the
            // second name.
            IconName = AppRes.Platform == PlatformType.Android ? "ic_profile_completed_badge" : "icon_profile_badge";

            ClickCommand = new AlbevanAsyncCommand(async () =>
            {
                AnalyticsEx.TrackAction("Set your Goals", "Profile");
                await NavigationService.Navigate<GoalCategoryViewModel>();
            });
        }
    }
}
