/*
 * Loads a finished workout's stored results and workout definition by the key passed in the
 * navigation parameter. Initialize calls the virtual InitWorkoutData, which subclasses override to
 * fill their display fields after running this base load. When loading returns false or throws,
 * the screen reports the error, shows a retry prompt and closes itself. WorkoutParametrs carries
 * the key, the workout type and the flags for which extra options the screen offers.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Rate;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap
{
    [BottomNavigation(TabBarType.Training)]
    public abstract class BaseWorkoutRecapViewModel : AlbevanViewModel<BaseWorkoutRecapViewModel.WorkoutParametrs>
    {
        /// <summary>
        /// Set by InitWorkoutData and read by subclasses afterwards; it stays null until that has
        /// run.
        /// </summary>
        protected DBWorkoutResults WorkoutResults;
        protected DBWorkout Workout;
        protected readonly IWorkoutDataManager WorkoutDataManager;
        public string Notes { get; protected set; }
        public string WorkoutName { get; protected set; }
        public string CompletedDateFormatted { get; protected set; }
        public RatingModel RatingModel { get; protected set; }
        public string ActivityType { get; set; }

        protected BaseWorkoutRecapViewModel(IWorkoutDataManager workoutDataManager)
        {
            WorkoutDataManager = workoutDataManager;
            ActivityType = string.Empty;
        }

        public override async Task Initialize()
        {
            var initSucceeded = false;

            try
            {
                initSucceeded = await InitWorkoutData();
            }
            catch (System.Exception ex)
            {
                initSucceeded = false;
                // A thrown exception is logged as non-fatal and then takes the same
                // prompt-and-close path as a false result.
                AnalyticsEx.TrackException(ex, isFatal: false, additionalMessage: $"Failed to init workout in: {GetType().Name}");
            }

            if (initSucceeded == false)
            {
                // The dialog is awaited before Close, so the user sees the message before the
                // screen goes away.
                await AlertDialogService.ShowOkDialog(null, AppRes.Strings.PromptToRetryInitialSyncTrainingData, "Ok");
                await NavigationService.Close(this);
            }
        }

        /// <summary>
        /// Runs synchronously and returns completed tasks; overrides await it and then read the
        /// fields it set.
        /// </summary>
        protected virtual Task<bool> InitWorkoutData()
        {
            WorkoutResults = WorkoutDataManager.GetWorkoutResults(Parameter.UserWorkoutKey);
            if (WorkoutResults == null)
            {
                return Task.FromResult(false);
            }

            Workout = WorkoutDataManager.GetWorkout(WorkoutResults.WorkoutId, false);
            // A Cardio recap succeeds even when no workout definition is found, so Workout may be
            // null for that type.
            return Task.FromResult(Parameter.Type == WorkoutType.Cardio || Workout != null);
        }

        public class WorkoutParametrs : AlbevanViewModelParameter
        {
            public string UserWorkoutKey { get; set; }
            public bool ShowRepeatWorkout { get; set; }
            public bool ShowViewHistory { get; set; }
            public bool ShowFavoriteIcon { get; set; }
            public WorkoutType Type { get; set; }
            /// <summary>
            /// True as soon as any one of the three option flags is set.
            /// </summary>
            public bool ShowAdditionalOptions => ShowRepeatWorkout || ShowViewHistory || ShowFavoriteIcon;
        }
    }
}
