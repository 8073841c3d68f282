/*
 * Shows the recap of a finished cardio workout recorded without heart rate. After the base class
 * loads the results, this view model maps them into the stored user workout and fills in the name,
 * notes, completion date and rating. If activity channels exist, it then computes the duration and
 * builds the summary rows and the route on a background task. The summary rows go into
 * LocationsInfo as title/value pairs: time comes first, followed by distance, speed and pace when
 * a location channel exists or the workout is manual. Commands toggle the favorite status, which
 * is passed to the data manager and broadcast, or they put the repeat or history screen in place
 * of this one.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Plugins.Messenger;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Rate;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio
{
	public class CardioWorkoutWithoutHRRecapViewModel : BaseWorkoutRecapViewModel, IAndroidAllowMoreThanOneInNavStack
	{
		public ObservableCollection<LocationInfoItemModel> LocationsInfo { get; set; }
		public List<LocationDataModel> Route { get; set; }

		public int TotalSeconds { get; set; }
		public bool TrackRoute { get; set; }
		public ICommand RepeatCommand { get; set; }
		public ICommand FavoriteCommand { get; set; }
		public ICommand WorkoutListCommand { get; set; }
		public ICommand HistoryCommand { get; set; }

		private bool _activityResultsLoaded;
		/// <summary>
		/// Set to true once the background load finishes. It stays false when there is no channel
		/// activity.
		/// </summary>
		public bool ActivityResultsLoaded
		{
			get { return _activityResultsLoaded; }
			set
			{
				SetProperty(ref _activityResultsLoaded, value);
			}
		}

		private bool _activityResultsLoadFailed;
		public bool ActivityResultsLoadFailed
		{
			get { return _activityResultsLoadFailed; }
			set
			{
				SetProperty(ref _activityResultsLoadFailed, value);

			}
		}

		private bool _isFavorited;
		public bool IsFavorited
		{
			get { return _isFavorited; }
			set
			{
				SetProperty(ref _isFavorited, value);
			}
		}

		private bool _isManualWorkout;
		public bool IsManualWorkout
		{
			get { return _isManualWorkout; }
			set
			{
				SetProperty(ref _isManualWorkout, value);
			}
		}

		public XStyle HeadlineStyle { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Light,
			Size = 27f
		};

		public XStyle TitleStyle { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.RobotoSlab_Light,
			Size = 21f
		};

		public XStyle Body1Style { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray7,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Regular,
			Size = 14f
		};

		public XStyle TableRowExpandableTextStyle { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Regular,
			Size = 17f
		};

		protected IMvxMessenger Messenger;
		protected DBZoneUserWorkout UserWorkout;
		protected WorkoutActivityModel userWorkoutActivityDetails;
		/// <summary>
		/// When WorkoutResults.WorkoutId equals this value, the workout counts as manual and still
		/// gets distance and speed rows without a location channel.
		/// </summary>
		public const int ManualWorkoutId = 261;
		/// <summary>
		/// Unrounded timer seconds, kept alongside the rounded TotalSeconds.
		/// </summary>
		protected float totalSecondsNotRounded;

		/// <summary>
		/// WorkoutListCommand delegates to the base back handling. HistoryCommand replaces this
		/// screen with the history list on the navigation stack.
		/// </summary>
		public CardioWorkoutWithoutHRRecapViewModel(IMvxMessenger messenger, IWorkoutDataManager workoutDataManager) : base(workoutDataManager)
		{
			Messenger = messenger;
			LocationsInfo = new ObservableCollection<LocationInfoItemModel>();
			Route = new List<LocationDataModel>();
			FavoriteCommand = new AlbevanCommand(Favorite);
			RepeatCommand = new AlbevanCommand(Repeat);

			AnalyticsTitle = "Workout Recap";
			DisplayTitle = AppRes.Strings.WorkoutRecap;

			WorkoutListCommand = new AlbevanAsyncCommand(OnBackPressed);
			HistoryCommand = new AlbevanCommand(() => NavigationService.Replace<CardioWorkoutWithoutHRRecapViewModel, HistoricalWorkoutsViewModel>());
		}

		/// <summary>
		/// Returns false without touching any state when the base load fails.
		/// </summary>
		protected override async Task<bool> InitWorkoutData()
		{
			if (!await base.InitWorkoutData())
			{
				return false;
			}

			UserWorkout = WorkoutDataManager.MapCardioWorkoutResult(WorkoutResults);
			IsManualWorkout = WorkoutResults.WorkoutId == ManualWorkoutId;

			userWorkoutActivityDetails = WorkoutResults.WorkoutResult.ToWorkoutActivityModel();

			// The end time is converted to local time and formatted as month/day/two-digit year
			// with a 12-hour clock before it goes into the localized format string.
			CompletedDateFormatted = string.Format(AppRes.Strings.CompletedOnFormat, UserWorkout.DateEnded.ToLocalTime().ToString("M/dd/yy hh:mm tt"));
			SetNameWorkout();
			Notes = UserWorkout.WorkoutNotes;
			TrackRoute = UserWorkout.TrackRoute;
			RatingModel = new RatingModel(UserWorkout.WorkoutRating);

			// Favorite state comes from Workout only for non-cardio parameter types. For cardio it
			// keeps its prior value.
			if (Parameter.Type != WorkoutType.Cardio)
			{
				IsFavorited = Workout.IsFavorite;
			}

			// Without channel activity the background load is skipped, which leaves
			// ActivityResultsLoaded false and LocationsInfo empty.
			if (userWorkoutActivityDetails?.ChannelsActivity != null)
			{
				// The load runs on a thread-pool thread, so its property changes and collection
				// edits are raised from there. ConfigureAwait(false) lets the final return
				// continue off the calling context as well.
				await Task.Run(() => LoadAndFillActivityInfo()).ConfigureAwait(false);
			}

			return true;
		}

		private void LoadAndFillActivityInfo()
		{
			// TotalSeconds must be set first because FillLocations builds the time row from it.
			SetTotalSeconds();
			FillLocations();

			ActivityResultsLoaded = true;
			ActivityResultsLoadFailed = false;
		}

		protected void SetTotalSeconds()
		{
			// Example: 1799.6 timer seconds round to 1800. Math.Round's default banker's rounding
			// turns 90.5 into 90.
			totalSecondsNotRounded = userWorkoutActivityDetails?.ChannelsActivity != null ? userWorkoutActivityDetails.ChannelsActivity.TimerSeconds : 0;
			TotalSeconds = (int)Math.Round(totalSecondsNotRounded);
		}

		private void SetNameWorkout()
		{
			var workoutDetails = new WorkoutSessionTypeModel(UserWorkout.ExerciseType);
			WorkoutName = workoutDetails.SessionType.ToString();
		}

		protected void FillLocations()
		{
			LocationsInfo.Clear();
			// The time row always comes first. For example, 3725 seconds formats with the
			// invariant c pattern as 01:02:05.
			LocationsInfo.Add(new LocationInfoItemModel(AppRes.Strings.TimePeriod, new TimeSpan(TimeSpan.TicksPerSecond * TotalSeconds).ToString("c")));

			// TrackRoute is recomputed here from whether a location channel exists, overriding the
			// value copied from the stored workout during init.
			TrackRoute = userWorkoutActivityDetails?.ChannelsActivity?.Channels?.ContainsKey("location") ?? false;
			if (!TrackRoute)
			{
				// Manual workouts get distance and speed rows even without a route. Other workouts
				// keep only the time row.
				if (IsManualWorkout)
				{
					SetupWorkoutData();
				}
				return;
			}

			var channel = userWorkoutActivityDetails.ChannelsActivity.Channels["location"];

			// Every event in the location channel is cast to LocationChannelEvent, so an event of
			// another type throws InvalidCastException.
			var channelEvents = channel.Events.Select(e => (LocationChannelEvent)e).ToList();

			// Offsets are truncated to whole seconds and the points are sorted by them. For
			// example, offsets 12.9 and 12.1 both become 12.
			Route = channelEvents.Select(e => new LocationDataModel()
			{
				Latitude = e.Latitude,
				Longitude = e.Longitude,
				Second = (int)e.Offset
			}).OrderBy(e => e.Second).ToList();

			SetupWorkoutData();
		}

		/// <summary>
		/// Toggles the flag locally before persisting it. It then publishes the new state with type
		/// Cardio and the int Workout.Id.
		/// </summary>
		protected virtual void Favorite()
		{
			IsFavorited = !IsFavorited;
			WorkoutDataManager.FavoriteWorkout(Workout.Id, IsFavorited);

			Messenger.Publish<WorkoutFavoriteStatusUpdatedMessage>(new WorkoutFavoriteStatusUpdatedMessage(this, WorkoutType.Cardio, Workout.Id, IsFavorited));
		}

		/// <summary>
		/// Replaces this recap on the navigation stack with a new run of the same workout, chosen
		/// by Id.
		/// </summary>
		protected virtual void Repeat()
		{
			var cardioWorkoutParametr = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr()
			{
				Id = Workout.Id,
				ActivityType = -1
			};

			NavigationService.Replace<CardioWorkoutWithoutHRRecapViewModel, CardioWorkoutWithoutHRViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(cardioWorkoutParametr);
		}

		private void SetupWorkoutData()
		{
			// Rows are appended after the time row only for details present under the distance and
			// speed keys. Values are rounded to two decimals, so 3.14159 miles shows as 3.14 mi.
			if (userWorkoutActivityDetails.ChannelsActivity.Details.TryGetValue("distance", out IActivityDetail distanceDetailResult))
			{
				var distanceDetail = distanceDetailResult as DistanceDetail;
				LocationsInfo.Add(new LocationInfoItemModel(AppRes.Strings.Distance, string.Format("{0} mi", Math.Round(distanceDetail.DistanceInMiles, 2))));
			}
			if (userWorkoutActivityDetails.ChannelsActivity.Details.TryGetValue("speed", out IActivityDetail speedDetailResult))
			{
				var speedDetail = speedDetailResult as SpeedDetail;
				LocationsInfo.Add(new LocationInfoItemModel(AppRes.Strings.AverageSpeed, string.Format("{0} mph", Math.Round(speedDetail.AverageSpeedInMilesPerHour, 2))));
				// Pace comes from seconds per mile and is turned into text by PaceCalculateHelper.
				LocationsInfo.Add(new LocationInfoItemModel(AppRes.Strings.AveragePace, PaceCalculateHelper.PaceToMinSec(speedDetail.AveragePaceInSecondsPerMile)));
			}
		}
	}

	/// <summary>
	/// Immutable title/value pair for one summary row, with a fixed 17-point subhead style.
	/// </summary>
	public class LocationInfoItemModel
	{
		public string Title { get; private set; }

		public string Value { get; private set; }

		public XStyle SubheadStyle { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Regular,
			Size = 17f
		};

		public LocationInfoItemModel(string title, string value)
		{
			Title = title;
			Value = value;
		}
	}
}
