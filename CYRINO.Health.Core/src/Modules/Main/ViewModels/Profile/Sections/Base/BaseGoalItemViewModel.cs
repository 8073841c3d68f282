/*
 * Base for profile rows that show one user goal: it keeps the goal model, copies the goal's text
 * into the row and derives tracking visibility from the goal's counts.
 */
using CYRINO.Health.Core.Modules.Goals.Models;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base
{
    public abstract class BaseGoalItemViewModel : BaseListItemWithTitleViewModel
    {
        public IUserGoalModel UserGoal { get; private set; }

        /// <summary>
        /// True once any untracked day, negative track or positive track is counted; all three at
        /// zero hides tracking.
        /// </summary>
        public bool TrakingVisible => UserGoal.UntrackedDaysCount > 0 || UserGoal.NegativeTracksCount > 0 || UserGoal.PositiveTracksCount > 0;

        protected BaseGoalItemViewModel(IUserGoalModel userGoal)
        {
            UserGoal = userGoal;
            Text = UserGoal.Text;
        }
    }
}
