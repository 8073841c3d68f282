/*
 * Navigates to the workout video screen with the task's content URI as the video id. This happens
 * only when the URI consists solely of digits; otherwise Open throws, so callers must expect an
 * exception.
 */
using System;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Video.ViewModels;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenGroupFitnessVideoBehaviour : ITaskOpenBehaviour
    {
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            if(IsNumbers(task.ContentUri))
                parent.NavigationService
                    .Navigate<WorkoutVideoViewModel, WorkoutVideoViewModel.WorkoutVideoViewModelParameters>(
                        new WorkoutVideoViewModel.WorkoutVideoViewModelParameters { VideoId = task.ContentUri });
            else throw new Exception("DefaultOpenGroupFitnessVideoBehaviour - Invalid data format");
        }

        private bool IsNumbers(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;

            // Null and empty strings fail. Example: "1024" passes, while "12a", "-5" and "1.5"
            // fail because each character must satisfy Char.IsDigit.
            return str.ToCharArray().All(Char.IsDigit);
        }
    }
}
