/*
 * Runs the exercise list screen of a strength workout. It opens with a workout ID and closes with
 * the ID of the exercise to go to, or with no result. Initialize loads the workout and any started
 * user workout from the workout data manager. It then builds one row per workout exercise, marked
 * completed when the user workout records that exercise as done. Continue returns the first
 * uncompleted exercise or else the last one, and picking a row returns that row's exercise. Close
 * returns nothing, and CloseAndDeleteSession first cancels the current workout if this workout is
 * started. IsContinue survives a state save and restore.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    [BottomNavigation(TabBarType.Training)]
    public partial class StrengthWorkoutTrackingExercisesViewModel : AlbevanViewModelResult<StrengthWorkoutTrackingExercisesViewModel.Parameters,  StrengthWorkoutTrackingExercisesViewModel.Results>
	{
	    // ------------------------------------------------------------------------------------------------------------
	    #region Variables
		// ------------------------------------------------------------------------------------------------------------

		private readonly IMvxMessenger _messenger;
	    /// <summary>
	    /// Supplies the workout, the started user workout and the started check, and cancels the
	    /// current workout.
	    /// </summary>
	    readonly IWorkoutDataManager _workoutDataManager;

        private DBWorkout _workout;
        private DBUserWorkout _dbUserWorkout;
        private List<StrengthWorkoutExerciseItemModel> _exercisesItems;

        private bool _isContinue;

        /// <summary>
        /// Set from the navigation parameter in Initialize. CloseAndDeleteSession reads it, so its
        /// started check depends on Initialize having run.
        /// </summary>
        protected int _workoutID;

        private ICommand _openExerciseCommand;
        /// <summary>
        /// Protected and paired with a virtual property, so a derived class can supply its own
        /// close-and-delete behavior.
        /// </summary>
        protected AlbevanAsyncCommand _closeAndDeleteSession;
	    private AlbevanAsyncCommand _close;


	    #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region Commands

        public ICommand OpenExerciseCommand => _openExerciseCommand ?? (_openExerciseCommand = new AlbevanAsyncCommand<StrengthWorkoutExerciseItemModel>(async item =>
                                                   {
                                                       // The tapped row's ExerciseID becomes the screen's
                                                       // result.
                                                       await Open(item.ExerciseID);
                                                   }));

	    #endregion


		// ------------------------------------------------------------------------------------------------------------
		#region Properties

		public List<StrengthWorkoutExerciseItemModel> ExercisesItems
		{
			get { return _exercisesItems; }
            private set { SetProperty(ref _exercisesItems, value, nameof(ExercisesItems)); }
		}

        public bool IsContinue
        {
            get { return _isContinue; }
            set { SetProperty(ref _isContinue, value, nameof(IsContinue));}
        }

		#endregion

		// ------------------------------------------------------------------------------------------------------------
		#region Constructors

		public StrengthWorkoutTrackingExercisesViewModel(IMvxMessenger messenger, IWorkoutDataManager workoutDataManager)
		{
			AnalyticsTitle = "Exercise List";
			DisplayTitle = "Exercise List";
			_messenger = messenger;
		    _workoutDataManager = workoutDataManager;
		    // Initialize adds rows to this list in place, so the additions raise no ExercisesItems
		    // notification.
		    ExercisesItems = new List<StrengthWorkoutExerciseItemModel>();
        
		    ContinueWorkout = new AlbevanCommand(Continue);

			// The blocking loader shows from construction until Initialize has built the rows.
			ShowBlockingLoader = true;
		}

        #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region Commands

        public ICommand ContinueWorkout { get; private set; }

	    public virtual ICommand CloseAndDeleteSession => _closeAndDeleteSession ??
	                                                     (_closeAndDeleteSession = new AlbevanAsyncCommand(async () =>
	                                                         {
	                                                             // if user started this workout, cancel it before closing.
	                                                             if (_workoutDataManager.IsWorkoutStarted(_workoutID))
	                                                             {
	                                                                 // The loader covers the synchronous cancel of the
	                                                                 // current workout before the screen closes.
	                                                                 ShowBlockingLoader = true;
                                                                     _workoutDataManager.CancelCurrentWorkout();
	                                                                 ShowBlockingLoader = false;
	                                                                 await NavigationService
	                                                                     .Close(this, null);
	                                                             }
	                                                             else
	                                                             {
	                                                                 // This workout was not started, so nothing is
	                                                                 // cancelled and the screen just closes with no
	                                                                 // result.
	                                                                 await NavigationService
	                                                                     .Close(this, null);
	                                                             }
	                                                         }));


        /// <summary>
        /// Closes with a null result, meaning no exercise was chosen.
        /// </summary>
        public ICommand Close => _close ?? (_close = new AlbevanAsyncCommand(() => NavigationService.Close(this, null)));

        #endregion

        public override Task Initialize()
	    {
	        _workoutID = Parameter.WorkoutID;

	        // Load Db Workout .
            _workout = _workoutDataManager.GetWorkout(_workoutID, true);

            // Load current user workout.
            _dbUserWorkout = _workoutDataManager.GetStartedUserWorkout(_workoutID);

            // A missing workout is recorded in analytics instead of thrown. The method returns
            // before building rows and before clearing ShowBlockingLoader.
            if (_workout == null)
	        {
	            AnalyticsEx.TrackException(
	                new KeyNotFoundException(
	                    $"StrengthWorkoutTrackingExercisesViewModel. Start. Could not find workout by id {_workoutID}"), false, null);
                return base.Initialize();
	        }

	        foreach (var exercise in _workout.Exercises.Select(e => e.Exercise))
	        {
	            // Each row holds only a weak reference back to this view model. The user workout
	            // key is an empty string when no workout is started.
	            var exerciseItemModel = new StrengthWorkoutExerciseItemModel(new WeakReference(this),
		            _messenger,
                    exercise, _workout.Id, _dbUserWorkout?.Key ?? string.Empty, IsUserExerciseCompleted(_dbUserWorkout, exercise.Id));
	            ExercisesItems.Add(exerciseItemModel);
	        }

			ShowBlockingLoader = false;
            return base.Initialize();
	    }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Stored as the text of bool.ToString, "True" or "False".
            bundle.Data[nameof(IsContinue)] = IsContinue.ToString();
        }


        protected override void ReloadFromBundle(IMvxBundle state)
        {
            string str;
            // A missing key leaves IsContinue unchanged, and text that cannot be parsed sets it to
            // false.
            if (state.Data.TryGetValue(nameof(IsContinue), out str))
            {
                bool parsed;
                IsContinue = bool.TryParse(str, out parsed) && parsed;
            }

            base.ReloadFromBundle(state);
        }

        /// <summary>
        /// With completion flags false, true, false the first exercise is returned. With all flags
        /// true the last exercise is returned.
        /// </summary>
        private void Continue()
        {
            // first uncompleted. Or last
            var exercise = ExercisesItems.FirstOrDefault(e => !e.Completed) ?? ExercisesItems.Last();
            var r = new Results { ExerciseId = exercise.ExerciseID };
            NavigationService.Close(this, r);
        }

        private async Task Open(int selectedExerciseId)
        {
            var r = new Results { ExerciseId = selectedExerciseId };
            await NavigationService.Close(this, r);
        }

        #region DB Methods

        /// <summary>
        /// Returns false when there is no started user workout or it has no exercise records.
        /// Otherwise a record must match the ID and have DidComplete set.
        /// </summary>
        private bool IsUserExerciseCompleted(DBUserWorkout dbUserWorkout, int exerciseID)
        {
            if (dbUserWorkout == null || dbUserWorkout.Exercises == null)
                return false;
            return dbUserWorkout.Exercises.Any(e => e.ExerciseId == exerciseID && e.DidComplete);
        }

        #endregion

        #region IDataSourceViewModel

        /// <summary>
        /// Does nothing, because the list is built once in Initialize.
        /// </summary>
        public void UpdateSource()
        {
            //data does not update.
        }

        #endregion

        #region Nested

        public class Parameters : AlbevanViewModelParameter
        {
            /// <summary>
            /// The only input. Initialize uses it to load both the workout and the started user
            /// workout.
            /// </summary>
            public int WorkoutID { get; set; }

        }

		public class Results
		{
			/// <summary>
			/// The exercise the caller should go to next, set by Continue or by picking a row.
			/// </summary>
			public int ExerciseId { get; set; }
		}

		#endregion



	}
}
