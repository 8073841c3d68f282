/*
 * Navigates to the workout video screen and passes the task's content URI as the video id. Unlike
 * the group fitness variant, it does not check the format of the id.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Video.ViewModels;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenExerciseBehaviour : ITaskOpenBehaviour
    {
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            parent.NavigationService
                .Navigate<WorkoutVideoViewModel, WorkoutVideoViewModel.WorkoutVideoViewModelParameters>(
                    new WorkoutVideoViewModel.WorkoutVideoViewModelParameters { VideoId = task.ContentUri });
        }
    }
}
