/*
 * Extension methods on IBaseViewModel that open a workout screen by id and pass sync and cancel
 * calls through to the common workout data manager. The data manager is resolved from the Mvx
 * container on every access instead of being stored. Opening by id asks the data manager which
 * kind of workout the id belongs to. It then navigates to the strength details, heart-rate cardio
 * or no-heart-rate cardio view model.
 */
using System;
using System.Threading.Tasks;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.Openers
{
	public static class AlbevanVIewModelWorkoutOpener
	{
		private static ICommonWorkoutDataManager _dataManager =>
			Mvx.Resolve<ICommonWorkoutDataManager>();

		/// <summary>
		/// This method opens specific type of workout based on it's instance id.
		/// </summary>
		public static void OpenWorkoutAsync(this IBaseViewModel viewModel, string stringId)
		{
			// Convert.ToInt32 returns 0 for a null string, so null and "0" both show the toast,
			// while text that is not a number throws FormatException.
			int id = Convert.ToInt32(stringId);
			if (id == 0)
			{
				viewModel.ToastService.ShowMessage("Unnable to open workout.");
				return;
			}

			viewModel.OpenWorkoutAsync(id);
		}

		/// <summary>
		/// This method opens specific type of workout based on it's id.
		/// </summary>
		public static void OpenWorkoutAsync(this IBaseViewModel viewModel, int id)
		{
			// The checks run in this order and the first match wins, so the strength check takes
			// precedence over both cardio checks.
			if (_dataManager.IsBelongToStrengthWorkout(id))
			{
				StrengthWorkoutDetailsViewModel.Parameters parameters = new StrengthWorkoutDetailsViewModel.Parameters { WorkoutId = id };
				viewModel.NavigationService.Navigate<StrengthWorkoutDetailsViewModel, StrengthWorkoutDetailsViewModel.Parameters>(parameters);
				return;
			}

			CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr parametrs = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr { Id = id, ActivityType = -1 };
			if (_dataManager.IsBelongToCardioWorkoutWithHeartRateMonitor(id))
			{
				viewModel.NavigationService.Navigate<CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parametrs);
			}
			else if (_dataManager.IsBelongToCardioWorkoutWithoutHeartRateMonitor(id))
			{
				viewModel.NavigationService.Navigate<CardioWorkoutWithoutHRViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parametrs);
			}
			else
			{
				// An id of no known kind navigates only when it equals the free-flow template id,
				// which opens the heart-rate cardio screen. Any other id returns with no
				// navigation and no message.
				if (_dataManager.GetFreeFlowWorkoutTemplateId() != id)
				{
					return;
				}

				viewModel.NavigationService.Navigate<CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parametrs);
			}
		}

		[Obsolete]
		public static void OpenRunWorkout(this IBaseViewModel viewModel, int templateId, bool withoutHeartRate)
		{
			// Unlike OpenWorkoutAsync, which passes -1, this method passes an ActivityType of 1
			// along with the template id.
			CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr parametrs = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr { Id = templateId, ActivityType = 1 };
			if (withoutHeartRate)
			{
				viewModel.NavigationService.Navigate<CardioWorkoutWithoutHRViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parametrs);
				return;
			}

			viewModel.NavigationService.Navigate<CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(parametrs);
		}

		/// <summary>
		/// This method and the two below it ignore the view model and only forward to the data
		/// manager.
		/// </summary>
		public static bool IsNeedToSyncTrainingData(this IBaseViewModel viewModel)
		{
			return _dataManager.IsNeedToSyncTrainingData();
		}

		public static Task<bool> FetchTrainingDataAsync(this IBaseViewModel viewModel)
		{
			return _dataManager.FetchTrainingDataAsync();
		}

		public static void CancelCurrentWorkout(this IBaseViewModel viewModel)
		{
			_dataManager.CancelCurrentWorkout();
		}
	}
}
