/*
 * Shows the recap of a completed strength workout. InitWorkoutData runs the base load first,
 * because every later step reads WorkoutResults and Workout. It then maps the results to a user
 * workout, looks up each exercise definition, and keeps only exercises that have a completed set.
 * Finally it fills the name, completion date, notes, rating and favorite state. LoadExercises must
 * run before BuildExercises, which searches the definitions it loads. Commands toggle the favorite
 * and both persist and broadcast it, repeat the workout into a new tracking session, or replace
 * this screen with history.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Rate;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength
{
    [BottomNavigation(TabBarType.Training)]
    public class StrengthWorkoutRecapViewModel : BaseWorkoutRecapViewModel, IAndroidAllowMoreThanOneInNavStack
    {
        private readonly MvvmCross.Plugins.Messenger.IMvxMessenger _messenger;
        protected DBUserWorkout UserWorkout;
        private bool _isFavorited;
        /// <summary>
        /// Exercise definitions resolved from UserWorkout's exercise ids; written by LoadExercises
        /// and searched by BuildExercises.
        /// </summary>
        private List<DBExercise> _workoutExercises;

        /// <summary>
        /// Starts as an empty list, so HasCompletedExercises can be read before initialization.
        /// </summary>
        public List<StrengthExerciseRecapItemModel> Exercises { get; private set; } = new List<StrengthExerciseRecapItemModel>();
        /// <summary>
        /// The three styles share colors and differ in font and size; only Body1Style uses a
        /// different disabled text color.
        /// </summary>
        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.RobotoSlab_Light,
            Size = 21f,
        };

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Regular,
            Size = 17f,
        };

        public XStyle Body1Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Regular,
            Size = 14f,
        };

        public StrengthWorkoutRecapViewModel(MvvmCross.Plugins.Messenger.IMvxMessenger messenger, IWorkoutDataManager workoutDataManager)
            : base(workoutDataManager)
        {
            _messenger = messenger;
            // This title is also passed to TrackAction when the favorite is toggled.
            AnalyticsTitle = "Workout Recap";
            DisplayTitle = AppRes.Strings.WorkoutRecap;
        }

        public bool IsFavorited
        {
            get { return _isFavorited; }
            private set
            {
                _isFavorited = value;
                // Raised so bound views refresh the favorite state after each toggle.
                RaisePropertyChanged(() => IsFavorited);
            }
        }

        public bool HasCompletedExercises
        {
            // BuildExercises adds only exercises with at least one completed set, so this is false
            // when none were completed.
            get { return !Exercises.IsEmpty(); }
        }

        protected override async Task<bool> InitWorkoutData()
        {
            var parentInitSucceeded = await base.InitWorkoutData();
            if(!parentInitSucceeded)
            {
                // Return before touching WorkoutResults, which may be null when the base load
                // failed.
                return false;
            }

            UserWorkout = WorkoutDataManager.MapStrenghtWorkoutResult(WorkoutResults);
            LoadExercises();
            BuildExercises();
            WorkoutName = WorkoutResults.Name;
            // DateEnded is converted to local time and formatted as month, two-digit day and year,
            // then a 12-hour time with its AM/PM designator.
            CompletedDateFormatted = string.Format(AppRes.Strings.CompletedOnFormat, UserWorkout.DateEnded.ToLocalTime().ToString("M/dd/yy hh:mm tt"));
            Notes = UserWorkout.WorkoutNotes;
            RatingModel = new RatingModel(UserWorkout.WorkoutRating);
            // The base load returned true, so Workout is non-null here unless Parameter.Type is
            // Cardio.
            IsFavorited = Workout.IsFavorite;
            return true;
        }

        private void LoadExercises()
        {
            // Makes one GetExercise call per user exercise, keeping the order of
            // UserWorkout.Exercises.
            _workoutExercises = UserWorkout.Exercises.Select(e => WorkoutDataManager.GetExercise(e.ExerciseId)).ToListNotNull();
        }

        private void BuildExercises()
        {
            // A new list on each call means running it again replaces the entries rather than
            // adding duplicates.
            Exercises = new List<StrengthExerciseRecapItemModel>();
            foreach (var userExercise in UserWorkout.Exercises.ToListNotNull())
            {
                // Exercises whose id was dropped in LoadExercises are skipped.
                var exercise = _workoutExercises.FirstOrDefault(e => e.Id == userExercise.ExerciseId);
                // For example, an exercise with none of three sets completed is left out, while
                // one with two completed sets is shown.
                if (exercise != null && userExercise.Sets.Any(s => s.IsCompleted))
                {
                    Exercises.Add(new StrengthExerciseRecapItemModel(exercise.Name, userExercise));
                }
            }
        }

        /// <summary>
        /// Each read of a command property creates a new command instance.
        /// </summary>
        public ICommand RepeatCommand
        {
            get
            {
                return new AlbevanCommand(Repeat);
            }
        }

        public ICommand FavoriteCommand
        {
            get
            {
                return new AlbevanCommand(Favorite);
            }
        }

        public ICommand HistoryCommand
        {
            get
            {
                return new AlbevanCommand(delegate
                {
                    // This recap is replaced with the historical workouts list, with no parameter
                    // passed.
                    NavigationService.Replace<StrengthWorkoutRecapViewModel, History.HistoricalWorkoutsViewModel>(null);
                });
            }
        }

        private void Favorite()
        {
            // The flag is toggled first, so the persisted, tracked and published values all match
            // the new property value.
            IsFavorited = !IsFavorited;
            WorkoutDataManager.FavoriteWorkout(Workout.Id, IsFavorited);
            AnalyticsEx.TrackAction("Save Item", AnalyticsTitle);
            // The message carries the Strength type, the workout id and the new state for
            // listeners elsewhere in the app.
            _messenger.Publish(new WorkoutFavoriteStatusUpdatedMessage(this, WorkoutType.Strength, Workout.Id, IsFavorited));
        }

        private void Repeat()
        {
            // A new user workout is created from the one identified by this recap's key.
            var newUserWorkout = WorkoutDataManager.RepeatStrengthWorkout(Parameter.UserWorkoutKey);
            // Tracking opens in place of this recap at the new workout's first exercise.
            NavigationService.Replace<StrengthWorkoutRecapViewModel, ExerciseTrackingViewModel, ExerciseTrackingViewModel.Parameters>(new ExerciseTrackingViewModel.Parameters()
            {
                UserWorkoutKey = newUserWorkout.Key,
                ExerciseId = newUserWorkout.Exercises.First().ExerciseId
            }, null);
            // Published after navigation, with the new workout's id and key.
            _messenger.Publish(new WorkoutIsStartedMessage(this, newUserWorkout.WorkoutId, newUserWorkout.Key));
        }
    }
}
