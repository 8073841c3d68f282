/*
 * Abstract base for entering a run by hand. The user fills in date, distance and duration rows,
 * and each change to distance or duration recomputes average speed and pace. Initialize must run
 * first: it creates the three input rows and the two result rows, and puts only the inputs into
 * Source. The distance and duration rows call Calculate back through the delegate passed to their
 * constructors. When both values are positive, the result rows are appended to Source one at a
 * time with a delay and saving is enabled; when either value drops to zero or below, the rows are
 * removed and saving is disabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public abstract class BaseRunManualEntryViewModel : AlbevanViewModel<DailyTaskNavigationParameter>
    {
        protected readonly IWorkoutService WorkoutService;
        ObservableCollection<TaskRunManualEntryListItemViewModel> _source;
        List<TaskRunManualEntryListItemViewModel> _manualEntryItems;
        List<TaskRunManualEntryListItemViewModel> _calculatedItems;
        /// <summary>
        /// Tracks whether the result rows are currently in Source, so they are added once and
        /// removed only when present.
        /// </summary>
        bool _calculatedItemsWasAdded;

        bool _isSaveButtonEnabled;
        public DateTaskRunManualEntryListItemViewModel DateModel { get; protected set; }
        public DistanceTaskRunManualEntryListItemViewModel DistanceModel { get; protected set; }
        public DurationTaskRunManualEntryListItemViewModel DurationModel { get; protected set; }

        public ObservableCollection<TaskRunManualEntryListItemViewModel> Source
        {
            get => _source;
            protected set
            {
                SetProperty(ref _source, value);
            }
        }

        public bool IsSaveButtonEnabled
        {
            get => _isSaveButtonEnabled;
            private set
            {
                SetProperty(ref _isSaveButtonEnabled, value);
            }
        }

        /// <summary>
        /// The disabled colors show until Calculate sees a positive distance and duration, because
        /// IsSaveButtonEnabled starts out false.
        /// </summary>
        public virtual XStyle SaveButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.RobotoSlab_Light,
            Size = 34

        };

        protected BaseRunManualEntryViewModel(IWorkoutService workoutService)
        {
            this.WorkoutService = workoutService;
        }

        public override Task Initialize()
        {
            // The row models and Source are created here rather than in the constructor, so they
            // stay null until Initialize runs.
            SetupManualEntryItems();
            SetupCalculatedItems();

            return base.Initialize();
        }

        void SetupManualEntryItems()
        {
            DateModel = new DateTaskRunManualEntryListItemViewModel();
            DistanceModel = new DistanceTaskRunManualEntryListItemViewModel(Calculate);
            DurationModel = new DurationTaskRunManualEntryListItemViewModel(Calculate);
            _manualEntryItems = new List<TaskRunManualEntryListItemViewModel>
            {
                DateModel,
                DistanceModel,
                DurationModel
            };

            Source = new ObservableCollection<TaskRunManualEntryListItemViewModel>(_manualEntryItems);
        }

        void SetupCalculatedItems()
        {
            _calculatedItems = new List<TaskRunManualEntryListItemViewModel>()
            {
                new TaskRunManualEntryListItemViewModel(TaskRunManualEntryType.AverageSpeed, false),
                new TaskRunManualEntryListItemViewModel(TaskRunManualEntryType.AveragePace, false)
            };
        }

        /// <summary>
        /// Calculate starts this without awaiting it. After adding each row it waits
        /// DelayToPlayAddingCalculatedItemsAnimationMs, so the pace row appears one delay after the
        /// speed row.
        /// </summary>
        async Task AddCalculatedItems()
        {
            foreach (var item in _calculatedItems)
            {
                Source.Add(item);
                await Task.Delay(Constants.DelayToPlayAddingCalculatedItemsAnimationMs);
            }
        }

        public void OnBackPressed()
        {
            NavigationService.Close(this);
        }

        /// <summary>
        /// Reads the current distance and duration from the input rows by their type; the date row
        /// matches neither case and is ignored.
        /// </summary>
        void Calculate()
        {
            double miles = 0;
            var duration = new TimeSpan();

            //Get values
            foreach (var item in _manualEntryItems)
            {
                switch (item.Type)
                {
                    case TaskRunManualEntryType.Distance:
                        miles = ((DistanceTaskRunManualEntryListItemViewModel)item).DistanceMiles;
                        break;

                    case TaskRunManualEntryType.Duration:
                        duration = ((DurationTaskRunManualEntryListItemViewModel)item).Duration;
                        break;
                }
            }

            //Sanity checks
            if (miles <= 0 || duration.TotalSeconds <= 0)
            {

                // A zero or negative value in either field hides the results. Removal happens only
                // if the rows were added, so repeated invalid edits change nothing more.
                if (_calculatedItemsWasAdded)
                {
                    foreach (var item in _calculatedItems)
                    {
                        Source.Remove(item);
                    }

                    _calculatedItemsWasAdded = false;
                }

                IsSaveButtonEnabled = false;
                return;
            }

            //Otherwise calculate and display the results!
            AverageSpeedCalculation(miles, duration);
            AveragePaceCalculation(miles, duration);

            // The values are recomputed on every valid edit, but the rows are added, the flag is
            // set and Save is enabled only on the first valid edit. The flag is set right after
            // the add starts, not when it finishes.
            if (!_calculatedItemsWasAdded)
            {
                TaskHelper.RunNotAwaited(AddCalculatedItems());
                _calculatedItemsWasAdded = true;
                IsSaveButtonEnabled = true;
            }

        }

        void AverageSpeedCalculation(double miles, TimeSpan duration)
        {
            // For example, 3 miles in 30 minutes gives 3 / 0.5 = 6, shown as "6 mph"; the value is
            // rounded to two decimals.
            double avgSpeed = miles / duration.TotalHours;
            _calculatedItems.FirstOrDefault(x => x.Type == TaskRunManualEntryType.AverageSpeed)
                .DisplayValue = $"{Math.Round(avgSpeed, 2)} mph";
        }

        void AveragePaceCalculation(double miles, TimeSpan duration)
        {
            if (miles > 0)
            {
                TaskRunManualEntryListItemViewModel averagePaceItem = _calculatedItems
                    .FirstOrDefault(x => x.Type == TaskRunManualEntryType.AveragePace);
                if (averagePaceItem != null)
                {
                    // Pace is seconds per mile: 1800 seconds over 3 miles gives 600, which
                    // PaceToMinSec turns into display text.
                    averagePaceItem.DisplayValue = PaceCalculateHelper.PaceToMinSec(duration.TotalSeconds / miles);
                }
            }
        }

        public string SaveButtonTitle => "Save";
    }

}
