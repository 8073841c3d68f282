/*
 * Lists three cardio workout kinds: manual entry, with heart-rate tracking, and without heart-rate
 * tracking. A tapped item is routed by its subtype. Manual entry opens the entry form. Heart-rate
 * tracking opens the workout browser limited to cardio workouts of that subtype. Without tracking
 * gets a single workout from the data manager and calls its Selected.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using MvvmCross.Core.ViewModels;


namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    public class CardioWorkoutSubtypeListViewModel : WorkoutSubtypeListViewModel, ICardioSubtypeListViewModel
    {        
        private readonly IWorkoutDataManager _workoutDataManager;
        
        public CardioWorkoutSubtypeListViewModel(IWorkoutDataManager workoutDataManager)
        {
            _workoutDataManager = workoutDataManager;
        }

        public override Task Initialize()
        {
            Name = AppRes.Strings.CardioWorkouts;
            // Android uses the lowercased resource name and other platforms use the underscore
            // name.
            Image = AppRes.Platform == PlatformType.Android ? "cardioImage".ToLower() : "image_cardio";
            Items = new List<SubtypeWorkoutItem>
                {
                    new SubtypeWorkoutItem(WorkoutSubType.ManualEntry),
                    new SubtypeWorkoutItem(WorkoutSubType.WithHRTracking),
                    new SubtypeWorkoutItem(WorkoutSubType.WithoutHRTracking),
                };

            return base.Initialize();
        }

        public override ICommand ItemClickCommand
        {
            get
            {
                // Each read of this property builds a new command.
                return new MvxCommand<SubtypeWorkoutItem>(item =>
                {
                    switch (item.SubType)
                    {
                        case WorkoutSubType.ManualEntry:
                            // Navigation is started here without waiting for it to finish.
                            NavigationService.Navigate<CardioWorkoutManualEntryViewModel, DailyTaskNavigationParameter>(new DailyTaskNavigationParameter());
                            break;
                        case WorkoutSubType.WithHRTracking:
                            var par = new BrowseWorkoutViewModel.BrowseWorkoutParametr
                            {
                                WorkoutType = WorkoutType.Cardio,
                                WorkoutSubType = item.SubType,
                            };

                            NavigationService.Navigate<BrowseWorkoutViewModel, BrowseWorkoutViewModel.BrowseWorkoutParametr>(par);
                            break;
                        case WorkoutSubType.WithoutHRTracking:
                            // If the data manager returns null, nothing happens on the tap.
                            var workout = _workoutDataManager.GetWithoutCardioMonitorWorkout();
                            workout?.Selected();
                            break;
                    }
                });
            }
        }
    }
}
