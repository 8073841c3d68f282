/*
 * Listener for the active goals section: it supplies the section model and its last open state,
 * and handles toggling and redirects to all goals or to a category.
 */
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Main.Models;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home
{
    public interface IActiveGoalSectionListener
    {
        HomeBehaviorGoalsModel HomeBehaviorGoalSectionModel { get; }
        void OnSectionToggle(bool isOpened); 
        void RedirectToAllGoals();
        void RedirectToGoalsCategory();

        bool IsSectionOpenedLastState { get; }
    }
}
