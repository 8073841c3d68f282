/*
 * Looks for an unfinished workout session through the resolved workout data manager and turns it
 * into UI choices. At construction it records the session's type and key, or None when no session
 * exists. GetContinueConfirmationAlert then builds the prompt, and CreateParameters builds the
 * navigation parameters for that type. Cardio and WithoutHR share one path and Strength has
 * another, while None or any other value throws.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Platform;
using System;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using static CYRINO.Health.Core.Resources.AppRes;
using System.ServiceModel;

namespace CYRINO.Health.Core.Modules.Workouts
{
	public class WorkoutStartedService: IWorkoutStartedService
	{
		private readonly IWorkoutDataManager _dataManager;
		/// <summary>
		/// Set only by InitializeServiceWithIncompleteWorkout, which the constructor calls, so the
		/// guards below pass for every instance built through it.
		/// </summary>
		private bool _initialized;

		public WorkoutType WorkoutType { get; private set; }

		public string WorkoutKey { get; private set; }

		public WorkoutStartedService()
		{
			_dataManager = Mvx.Resolve<IWorkoutDataManager>();
			InitializeServiceWithIncompleteWorkout();
		}

		/// <summary>
		/// Can be called again to re-read the data manager; when no session is found, WorkoutType
		/// becomes None and WorkoutKey keeps whatever value it held.
		/// </summary>
		public void InitializeServiceWithIncompleteWorkout()
		{
			_initialized = true;
			var workoutSession = _dataManager.GetWorkoutSessionInProgress();
			if (workoutSession == null)
			{
				WorkoutType = WorkoutType.None;
				return;
			}

			WorkoutType = workoutSession.WorkoutType;
			WorkoutKey = workoutSession.Key;
		}

		public void CancelCurrentWorkout()
		{
			_dataManager.CancelCurrentWorkout();
		}

		public AlertConfirmation GetContinueConfirmationAlert()
		{
			if (!_initialized) 
				throw new ActionNotSupportedException("Need invoke InitializeServiceWithIncompleteWorkout first");
			switch (WorkoutType)
			{
				case WorkoutType.Cardio:
				case WorkoutType.WithoutHR:
					// Cardio-style sessions are offered Save or Delete, while Strength sessions
					// get Yes or No for continuing, with different messages.
					return new AlertConfirmation
					{
						OkButton = Strings.Save,
						CancelButton = Strings.Delete,
						Message = Strings.PromptToSaveCardioWorkoutSession,
						Title = ""
					};
				case WorkoutType.Strength:
					return new AlertConfirmation
					{
						OkButton = Strings.Yes,
						CancelButton = Strings.No,
						Message = Strings.PromptToContinueOrEndWorkoutInProgress,
						Title = ""
					};
				case WorkoutType.None:
					throw new NotImplementedException("Do not need to create parameters for type None");
				default:
					throw new NotImplementedException("Incorrect workout type");
			}
		}

		public AlbevanViewModelParameter CreateParameters()
		{
			if (!_initialized)
				throw new ActionNotSupportedException("Need invoke InitializeServiceWithIncompleteWorkout first");

			switch (WorkoutType)
			{
				case WorkoutType.Cardio:
				case WorkoutType.WithoutHR:
					// Recap parameters point at the stored session key, hide the repeat and
					// favorite options and show history.
					return new BaseWorkoutRecapViewModel.WorkoutParametrs
					{
						UserWorkoutKey = WorkoutKey,
						ShowRepeatWorkout = false,
						ShowFavoriteIcon = false,
						ShowViewHistory = true,
						Type = WorkoutType
					};
				case WorkoutType.Strength:
					// Strength tracking needs the workout id rather than the session key, so the
					// user workout is loaded by key and its WorkoutId is read directly.
					DBUserWorkout workout = _dataManager.GetUserWorkout(WorkoutKey);
					return new StrengthWorkoutTrackingExercisesViewModel.Parameters { WorkoutID = workout.WorkoutId };
				case WorkoutType.None:
					throw new NotImplementedException("Do not need to create parameters for type None");
				default:
					throw new NotImplementedException("Incorrect workout type");
			}
		}
	}
}
