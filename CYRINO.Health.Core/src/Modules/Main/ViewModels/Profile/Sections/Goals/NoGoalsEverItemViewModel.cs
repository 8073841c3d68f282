/*
 * Introductory row for a user who has never set a goal. It has static copy, a badge icon chosen by
 * platform and a tap that opens goal category selection; unlike the no-active-goals row, it logs
 * no analytics before navigating.
 */
using MvvmCross.Platform;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Goals
{
    public class NoGoalsEverItemViewModel : BaseListItemWithTitleViewModel
    {
        /// <summary>
        /// Looked up on each read, so the service needs to be registered by the time the row is
        /// tapped, not when it is built.
        /// </summary>
        protected IAlbevanNavigationService NavigationService => Mvx.Resolve<IAlbevanNavigationService>();

        public NoGoalsEverItemViewModel() : base()
        {
            Title = "Your Health Goals";
            Text = "Create and track up to three goals at a time. Regularly doing so can help lead you to changes that will last.";
            ButtonText = "Set a Goal";
            IconName = AppRes.Platform == PlatformType.Android ? "ic_profile_completed_badge" : "icon_profile_badge";

            ClickCommand = new AlbevanAsyncCommand(async () =>
            {
                await NavigationService.Navigate<GoalCategoryViewModel>();
            });
        }
    }
}
