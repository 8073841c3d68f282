/*
 * Turns a slash-separated message string into navigation to an app screen. A single segment
 * chooses a top-level screen, and the method always returns true for it. Longer strings are read
 * as category, subcategory and optional numeric id. Before navigating, the code checks that the
 * target item exists, and this check may download the workout data dictionary. The method returns
 * true when it navigates and false otherwise, usually after logging. Each service property
 * resolves from the Mvx container on every access.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.Video.ViewModels;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.ViewModels.Extensions.Openers
{
	/// <summary>
	/// Set of extentions to open screens inside application.
	/// </summary>
	public static class AlbevanViewModelInternalScreenOpener
	{
		#region Private properties.

		/// <summary>
		/// Gets the membership service.
		/// </summary>
		/// <value>The membership service.</value>
		private static IMembershipService MembershipService => Mvx.Resolve<IMembershipService>();

		/// <summary>
		/// Gets the workout data manager.
		/// </summary>
		/// <value>The workout data manager.</value>
		private static IWorkoutDataManager WorkoutDataManager => Mvx.Resolve<IWorkoutDataManager>();

		/// <summary>
		/// Gets the video data manager.
		/// </summary>
		/// <value>The video data manager.</value>
		private static IVideoDataManager VideoDataManager => Mvx.Resolve<IVideoDataManager>();

		#endregion

		#region Extensions.

		/// <summary>
		/// Perform operations asynchronously for the specified viewModel.
		/// </summary>
		/// <param name="viewModel">The view model.</param>
		/// <param name="messageType">Type of the message.</param>
		/// <param name="token">The token.</param>
		public static async Task<bool> OpenScreen(this AlbevanViewModel viewModel, string messageType, CancellationToken token)
		{
			// For example, "Training/Strength/42" gives three segments and "Videos" gives one.
			string[] bundle = messageType.Split('/');

			if (bundle.Length == 1)
			{
				// The current member is read before the switch, so it is read even for "Videos" or
				// "Coach".
				IMember member = MembershipService.CurrentMember;

				switch (messageType)
				{
					case "Profile":
						// CancellationToken.None is passed, so the caller's token does not reach
						// this navigation.
						await AlbevanViewModelHealthAssessementOpener.OpenHealthAssessmentRecomendations<AlbevanViewModelParameter>(viewModel, member.PartyId, CancellationToken.None);
						break;

					case "Videos":
						await viewModel.NavigationService.Navigate<VideoWorkoutSubtypeListViewModel>();
						break;

					case "Coach":
						await viewModel.NavigationService.Navigate<CoachingViewModel>();
						break;
				}

				// True is returned even when the single segment matches none of the cases and
				// nothing opens.
				return true;
			}
			else
			{
				string category = bundle[0];
				string subCategory = null;

				switch (category)
				{
					case "Videos":
						string videoId = bundle[1];

						// A cancelled token also takes the else branch, so it is logged as an
						// invalid video id.
						if (!string.IsNullOrEmpty(videoId) && !token.IsCancellationRequested)
						{
							// If no video is found, control falls to the break and false is
							// returned without a log entry.
							if (await CanOpenVideo(videoId))
							{
								await viewModel.NavigationService.Navigate<WorkoutVideoViewModel, WorkoutVideoViewModel.WorkoutVideoViewModelParameters>(
									new WorkoutVideoViewModel.WorkoutVideoViewModelParameters()
									{
										VideoId = videoId
									});

								return true;
							}
						}
						else
						{
							AnalyticsEx.TrackException(new Exception("Video message has invalid videoId."), false, "InternalScreenOpener.Open()");
							Logger.Error("Video message has invalid videoId.", LogLevel.Off);
						}

						break;
					case "Training":
						subCategory = bundle[1];
						int id = 0;
						// An id is present only when a third segment exists and parses as an int.
						// For "Training/Cardio/abc" this is false and id stays 0.
						bool parseIdsDone = bundle.Length > 2 && int.TryParse(bundle[2], out id);

						switch (subCategory)
						{
							case "Strength":
								// Without an id, the code opens the subtype list when the training
								// data is up to date and the categories screen otherwise. Both
								// cases return true.
								if (parseIdsDone)
								{
									// The existence check runs before the token is checked, so a
									// download can still happen after cancellation.
									if (await CanOpenStrengthWorout(id) && !token.IsCancellationRequested)
									{
										await viewModel.NavigationService.Navigate
										<
											StrengthWorkoutDetailsViewModel
											,
											StrengthWorkoutDetailsViewModel.Parameters
										>(new StrengthWorkoutDetailsViewModel.Parameters() { WorkoutId = id });

										return true;
									}
								}
								else if (WorkoutDataManager.GetTrainingDataStateInfo() == TrainingDataStateInfo.UpToDate)
								{
									await viewModel.NavigationService.Navigate<StrengthWorkoutSubtypeListViewModel>();
									return true;
								}
								else
								{
									await viewModel.NavigationService.Navigate<TrainingCategoriesViewModel>();
									return true;
								}

								// This is reached only when an id was parsed but the workout was
								// not found or the token was cancelled.
								break;
							case "Cardio":
								if (parseIdsDone)
								{
									if (await CanOpenCardioWorkout(id) && !token.IsCancellationRequested)
									{
										// The parameter type comes from
										// CardioWorkoutWithoutHRViewModel while the target is
										// CardioWorkoutViewModel.
										await viewModel.NavigationService.Navigate
										<
											CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr
										>
										(
											new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr
											{
												Id = id,
												ActivityType = -1,
											}
										);

										return true;
									}
								}
								else if (WorkoutDataManager.GetTrainingDataStateInfo() == TrainingDataStateInfo.UpToDate)
								{
									await viewModel.NavigationService.Navigate<CardioWorkoutSubtypeListViewModel>();
									return true;
								}
								else
								{
									await viewModel.NavigationService.Navigate<TrainingCategoriesViewModel>();
									return true;
								}

								break;
							case "Exercise":
								if (parseIdsDone)
								{
									if (await CanOpenExercise(id) && !token.IsCancellationRequested)
									{
										await viewModel.NavigationService.Navigate
										<
											ExerciseDetailViewModel,
											ExerciseDetailViewModel.Parameters
										>(new ExerciseDetailViewModel.Parameters { Id = id });

										return true;
									}
								}
								else
								{
									// Unlike Strength and Cardio, Exercise has no list screen to
									// fall back to, so a missing id is logged and false is
									// returned.
									LogException(string.Format("Id is missing for {0}/{1}", category, subCategory), false);
								}

								break;
							default:
								LogException(string.Format("Unknown screen redirect: {0}/{1}", category, subCategory), false);
								break;
						}

						break;
					default:
						LogException(string.Format("Unknown screen redirect: {0}", category), false);
						break;
				}

				// Every path that reaches this point did not navigate.
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Logs the exception.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="noAnalitics">No analytics flag.</param>
		private static void LogException(string message, bool noAnalitics = false)
		{
			// The same message goes both to analytics, as a new exception, and to the error log.
			AnalyticsEx.TrackException(new Exception(message), false, "InternalScreenOpener.Open()");
			Logger.Error(message, LogLevel.Off);
		}

		/// <summary>
		/// method to check servere for video.
		/// </summary>
		/// <param name="videoId">Video id.</param>
		private static async Task<bool> CanOpenVideo(string videoId)
		{
			// A video counts as openable when GetVideoAsync returns a non-null result. Because of
			// ConfigureAwait(false), the caller's continuation after this await may not run on the
			// original context.
			return await VideoDataManager.GetVideoAsync(videoId).ConfigureAwait(false) != null;
		}

		/// <summary>
		/// method to check servere for strength.
		/// </summary>
		/// <param name="workoutId">Workout id.</param>
		private static async Task<bool> CanOpenStrengthWorout(int workoutId)
		{
			// Local data is searched only if the training data has been loaded. When no workout is
			// found, the dictionary is downloaded once and the search runs again. For example,
			// with state NotLoaded the code skips the first search, downloads, then looks up the
			// workout. If the download reports failure, false is returned.
			bool hasMetadata = WorkoutDataManager.GetTrainingDataStateInfo() != TrainingDataStateInfo.NotLoaded;
			DBWorkout workout = null;

			if (hasMetadata)
			{
				workout = WorkoutDataManager.GetWorkout(workoutId);
			}

			if (workout == null)
			{
				if (!await WorkoutDataManager.DownloadDataDictionaryAsync(default(CancellationToken)))
				{
					return false;
				}
			}

			// The search is repeated even when the first search already found the workout.
			workout = WorkoutDataManager.GetWorkout(workoutId);

			return workout != null;
		}

		/// <summary>
		/// method should check servere for cardio workout.
		/// </summary>
		/// <param name="templateId">Template id.</param>
		private static async Task<bool> CanOpenCardioWorkout(int templateId)
		{
			// This uses the same local-search, download and search-again order as the strength
			// check, here for zone workout templates.
			bool hasMetadata = WorkoutDataManager.GetTrainingDataStateInfo() != TrainingDataStateInfo.NotLoaded;
			DBZoneWorkoutTemplate template = null;

			if (hasMetadata)
			{
				template = WorkoutDataManager.GetZoneWorkoutTemplate(templateId);
			}

			if (template == null)
			{
				if (!await WorkoutDataManager.DownloadDataDictionaryAsync(default(CancellationToken)))
				{
					return false;
				}
			}

			template = WorkoutDataManager.GetZoneWorkoutTemplate(templateId);

			return template != null;
		}

		/// <summary>
		/// method should check servere for exercise.
		/// </summary>
		/// <param name="exerciseId">Exercise id.</param>
		private static async Task<bool> CanOpenExercise(int exerciseId)
		{
			// This uses the same order again for exercises, and the result decides whether
			// ExerciseDetailViewModel opens.
			bool hasMetadata = WorkoutDataManager.GetTrainingDataStateInfo() != TrainingDataStateInfo.NotLoaded;
			DBExercise exercise = null;

			if (hasMetadata)
			{
				exercise = WorkoutDataManager.GetExercise(exerciseId);
			}

			if (exercise == null)
			{
				if (!await WorkoutDataManager.DownloadDataDictionaryAsync(default(CancellationToken)))
				{
					return false;
				}
			}

			exercise = WorkoutDataManager.GetExercise(exerciseId);

			return exercise != null;
		}
	}
}
