/*
 * Opens a workout task asynchronously. It first asks whether training data needs syncing and, if
 * so, fetches it behind a blocking loader with an explanatory message. It then cancels any current
 * workout and opens the one named by the task's content URI. A failed fetch shows a
 * services-unavailable alert instead. The synchronous Open only logs.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Workouts.Openers;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenWorkoutBehaviour : IAsyncTaskOpenBehaviour
    {
        /// <summary>
        /// Returns true when no sync is needed. Otherwise it returns the fetch result, which
        /// decides between opening the workout and showing the alert.
        /// </summary>
        private async Task<bool> EnsureWorkoutDataActual(IBaseViewModel modelToShowLoader)
        {
            if (AlbevanVIewModelWorkoutOpener.IsNeedToSyncTrainingData(modelToShowLoader))
            {
                // The message is set before the loader is shown, so the loader appears with it.
                // The message is not cleared afterwards.
                modelToShowLoader.LoadingMessage = "We have SO many workouts, it takes a little extra time to load. We\'ll get you sweating soon!";
                modelToShowLoader.ShowBlockingLoader = true;
                var result = await AlbevanVIewModelWorkoutOpener.FetchTrainingDataAsync(modelToShowLoader);
                modelToShowLoader.ShowBlockingLoader = false;
                
                return result;
            }
            
            return true;
        }
        
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            Logger.Warn($"{nameof(DefaultOpenWorkoutBehaviour)} does not support synchronus operation.", LogLevel.Error);
        }

        public virtual async System.Threading.Tasks.Task OpenAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token)
        {
            var dataReady = await EnsureWorkoutDataActual(parent);

            // Checked only after the sync. Fetched data is kept, but no workout opens and no alert
            // is shown.
            if (token.IsCancellationRequested) return;
            
            if (dataReady)
            {
                // The current workout is cancelled before the new one opens. OpenWorkoutAsync is
                // not awaited here.
                AlbevanVIewModelWorkoutOpener.CancelCurrentWorkout(parent);
                AlbevanVIewModelWorkoutOpener.OpenWorkoutAsync(parent, task.ContentUri);

            }
            else
            {
                await parent.AlertDialogService.ShowAlert(AlertDialogType.ServicesUnavailable);
            }
            
        }
    }
}
