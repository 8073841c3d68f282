/*
 * Concrete workout filter view model that adds nothing of its own and passes the messenger and
 * data manager to its base.
 */
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Filter
{
    public class WorkoutFilterViewModel : WorkoutFilterViewModelBase
    {
        public WorkoutFilterViewModel(IMvxMessenger messenger, IWorkoutDataManager dataManager) : base(messenger, dataManager)
        {
        }
    }
}
