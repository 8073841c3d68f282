/*
 * Manual entry screen for a program task's training run, built on BaseRunManualEntryViewModel's
 * date, distance and duration models. Save first opens the workout rating screen, then finishes a
 * manual workout through the workout service, publishes a finished CardioWorkoutEventsMessage
 * under the manual template id, and closes itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;
using CYRINO.Health.Core.ViewModels.ListItems;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks.TaskRun
{
    public class TaskRunManualEntryViewModel : BaseRunManualEntryViewModel
    {
        private readonly IMvxMessenger _messenger;

        public TaskRunManualEntryViewModel(IMvxMessenger messenger, IWorkoutService workoutService) : base(workoutService)
        {
            _messenger = messenger;
            DisplayTitle = "Add Training Run";
            AnalyticsTitle = "Ready To Run";
            // Source starts as an empty collection of task run list items.
            Source = new ObservableCollection<TaskRunManualEntryListItemViewModel>();
        }

        private ICommand _saveCommand;
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new AlbevanAsyncCommand(async () =>
        {
            AnalyticsEx.TrackAction("Button: Save Manual Workout", AnalyticsTitle);
            // The rating screen returns no result when it goes without a rating; the workout is then
            // saved unrated.
            var ratingModel = await NavigationService.Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());

            var date = this.DateModel.Date;
            // The workout time is noon local time on the chosen date, converted to UTC; at UTC+2,
            // for example, it is stored as 10:00 UTC on that day. Duration goes in as whole
            // seconds, because the int cast drops any fraction.
            var workoutId = WorkoutService.FinishManualWorkout(
                this.DistanceModel.DistanceMiles,
                (int)this.DurationModel.Duration.TotalSeconds,
                new DateTime(date.Year, date.Month, date.Day, 12, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                ratingModel?.Rating ?? 0,
                ratingModel?.Comment);

            // The message carries the new workout id and is published before the screen closes.
            var message = new CardioWorkoutEventsMessage(this, workoutId, CardioWorkoutEventsMessage.ManualWorkoutTemplateId, CardioWorkoutEventsMessage.SessionState.Finished);
            _messenger.Publish(message);

            await NavigationService.Close(this);
        }));
    }
}
