/*
 * Builds and holds the exercise rows for the strength workout's exercises tab. SetLoadedData turns
 * each DBExercise into an item model, marking it completed when the user workout has a completed
 * entry for that exercise, and then clears IsDataLoading. The tab forwards the new user-workout
 * key to existing items when the workout starts, and forwards OnFinished so that each item drops
 * its messenger subscriptions. Tapping a row opens the exercise's detail screen.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
	public class StrengthWorkoutTabExercisesViewModel : AlbevanViewModel, IDataSourceViewModel
	{
	    // ------------------------------------------------------------------------------------------------------------
	    #region Variables
		// ------------------------------------------------------------------------------------------------------------

		readonly IMvxMessenger _messenger;

        private List<StrengthWorkoutExerciseItemModel> _exercisesItems;
	    private bool _isDataLoading;
        private ICommand _openExerciseCommand;

        #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region Commands

        public ICommand OpenExerciseCommand => _openExerciseCommand ??
                                               (_openExerciseCommand = new AlbevanAsyncCommand<StrengthWorkoutExerciseItemModel>(async item =>
                                               {
                                                   // Built once and cached. It navigates to the detail
                                                   // screen using the tapped item's ExerciseID.
                                                   await NavigationService.Navigate<ExerciseDetailViewModel, ExerciseDetailViewModel.Parameters>(
                                                       new ExerciseDetailViewModel.Parameters {Id = item.ExerciseID});
                                               }));

        #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region Properties

        public List<StrengthWorkoutExerciseItemModel> ExercisesItems
	    {
	        get { return _exercisesItems; }
	        // The notification fires when the whole list is replaced; changes inside the list
	        // raise nothing here.
	        private set
	        {
	            _exercisesItems = value;
                RaisePropertyChanged(() => ExercisesItems);
	        }
	    }

		#endregion

		// ------------------------------------------------------------------------------------------------------------
		#region Constructors

		public StrengthWorkoutTabExercisesViewModel(IMvxMessenger messenger)
		{
			DisplayTitle = "Exercises";
			_messenger = messenger;
		    // Starts empty, so foreach loops and TrueForAll in the parent work before any data
		    // arrives.
		    ExercisesItems = new List<StrengthWorkoutExerciseItemModel>();
		    // Stays true from construction until SetLoadedData has built the items.
		    IsDataLoading = true;
		}

	    public void SetLoadedData(int workoutId, DBUserWorkout dbUserWorkout, List<DBExercise> exercises)
	    {
	        BuildWorkoutExercises(workoutId, dbUserWorkout, exercises);

			IsDataLoading = false;
	    }

        #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region DB Methods

        private void BuildWorkoutExercises(int workoutId, DBUserWorkout dbUserWorkout, List<DBExercise> dbExercises)
        {
            // When the workout is not started, items get an empty key, and the item model treats
            // an empty key as not started.
            string userWorkoutKey = dbUserWorkout != null ? dbUserWorkout.Key : string.Empty;

            // Each item holds only a weak reference to this tab, so the items do not keep it
            // alive.
            ExercisesItems = dbExercises.Select(e => new StrengthWorkoutExerciseItemModel(new WeakReference(this),
                _messenger,
                e, workoutId, userWorkoutKey, IsUserExerciseCompleted(dbUserWorkout, e.Id))).ToList();
        }

        /// <summary>
        /// Returns false when there is no user workout. Example: entries (ExerciseId 4, DidComplete
        /// true) and (7, false) give true for 4 and false for 7.
        /// </summary>
        private bool IsUserExerciseCompleted(DBUserWorkout dbUserWorkout, int exerciseId)
        {
            if (dbUserWorkout == null)
                return false;
            return dbUserWorkout.Exercises.Any(e => e.ExerciseId == exerciseId && e.DidComplete);
        }

        #endregion

        #region IDataSourceViewModel

        public bool IsDataLoading
        {
            get { return _isDataLoading; }
            set
            {
                SetProperty(ref _isDataLoading, value, nameof(IsDataLoading));
            }
        }

        /// <summary>
        /// Called by the details screen on every tab switch; it does nothing here.
        /// </summary>
        public void UpdateSource()
        {
			//data does not update.
        }

        #endregion

        /// <summary>
        /// Updates the key on the existing items instead of rebuilding them, so their Completed
        /// flags stay as they are.
        /// </summary>
        public void SetWorkoutIsStarted(string userWorkoutKey)
        {
            foreach (var e in ExercisesItems)
            {
                e.SetWorkoutIsStarted(userWorkoutKey);
            }
        }
        public override void OnFinished()
        {
            base.OnFinished();
            foreach (var e in ExercisesItems)
            {
                e.OnFinished();
            }
        }

    }
}
