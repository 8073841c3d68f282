/*
 * Screen for entering a cardio workout by hand. Saving first opens a rating screen. It then
 * records the workout through the inherited WorkoutService, using the distance, duration and date
 * models, and swaps this screen for the recap of the new workout.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Converters;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;


namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    [BottomNavigation(TabBarType.Training)]
    public class CardioWorkoutManualEntryViewModel : BaseRunManualEntryViewModel
    {
        public CardioWorkoutManualEntryViewModel(IWorkoutService workoutService)
            : base(workoutService)
        {
            DisplayTitle = "Add Training Run";
            Source = new System.Collections.ObjectModel.ObservableCollection<CYRINO.Health.Core.ViewModels.ListItems.TaskRunManualEntryListItemViewModel>();
        }

        private ICommand _saveCommand;
        /// <summary>
        /// The command is made on first access and reused after that.
        /// </summary>
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new AlbevanAsyncCommand(
            async () =>
                {
                    AnalyticsEx.TrackAction("Button: Save Manual Workout", AnalyticsTitle);

                    // Waits for the rating screen to return so the rating and comment go in with
                    // the saved workout; with no result the workout is saved unrated.
                    var rateViewModel = await NavigationService.Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());

                    var userWorkoutKey = WorkoutService.FinishManualWorkout(
                        DistanceModel.DistanceMiles, 
                        (int)DurationModel.Duration.TotalSeconds, 
                        new DateTime(DateModel.Date.Year, DateModel.Date.Month, DateModel.Date.Day, 12, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                        rateViewModel?.Rating ?? 0,
                        rateViewModel?.Comment);

                    // The recap for a manual entry offers the history view but no repeat or
                    // favourite option.
                    var parametrs = new BaseWorkoutRecapViewModel.WorkoutParametrs
                    {
                        UserWorkoutKey = userWorkoutKey,
                        ShowRepeatWorkout = false,
                        ShowFavoriteIcon = false,
                        ShowViewHistory = true
                    };

                    await NavigationService.Replace<CardioWorkoutManualEntryViewModel, CardioWorkoutWithoutHRRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(parametrs);
                }));
    }
}
