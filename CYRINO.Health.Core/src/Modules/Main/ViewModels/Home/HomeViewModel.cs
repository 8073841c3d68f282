/*
 * Drives the home screen. Start builds a list of landing tiles: the programs carousel, a coaching
 * tile and a meal-plans tile. Each time the screen appears, the carousel, the goals section and
 * the coaching tile are refreshed in background tasks that are not awaited. The goals section view
 * model is chosen from the goal tracking state after an optional timed download, and the coaching
 * tile is swapped in place inside Source when the scheduler state changes. Long-running work takes
 * named cancellation tokens from TokensController, so back navigation, sign-out and OnFinished can
 * cancel it and hide the blocking loader. Start must run before ScreenAppearing, because the
 * appearing handlers use the goals manager and the Source that Start creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using static CYRINO.Health.Core.Resources.AppRes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.Services;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Main.Models;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.ViewModels.Extensions.Openers;
using CYRINO.Mobile.Util;
using CYRINO.ProgramService.Dto;
using Newtonsoft.Json;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Entity.Net;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home
{
	public class HomeViewModel : AlbevanViewModel, IHomeViewModel, ICarouselItemCommandsProvider, ILandingPageCommandsProvider, IRootItemViewModel, IActiveGoalSectionListener
	{
		/// <summary>
		/// Milliseconds the goals download is given in EnsureGoalsDataLoadedAsync. 30000 is 30
		/// seconds, after which the goals section falls back to the no-goals tile.
		/// </summary>
		private const int LoadingGoalsDataTimeout = 30000;
		private const string CoachingConsultationLoadingMessage = "Hang on while we get our coaches to help.";

		protected readonly IProgramsManager ProgramsManager;
		protected readonly IWebOpener WebOpener;
		protected readonly ILocalMessageService LocalMessageService;
		protected readonly ILoginDataManager LoginDataManager;

		/// <summary>
		/// Token names passed to TokensController so each kind of background work can be fetched
		/// and cancelled by name. This name is used for every program opened through
		/// OpenProgramDetailsAsync, not only meal plans.
		/// </summary>
		private string _tokenMealsPlans
		{
			get
			{
				const string token = "MealsPlans";
				return token;
			}
		}

		private string _tokenTakeHealthAssessment
		{
			get
			{
				const string token = "TakeHealthAssessment";
				return token;
			}
		}

		private string _tokenDownloadingGoals
		{
			get
			{
				const string token = "DownloadingGoals";
				return token;
			}
		}

		private string _tokenUpdateCoachingStatus
		{
			get
			{
				const string token = "UpdateCoachingStatus";
				return token;
			}
		}

		private readonly IGoalService _goalService;

		public ProgramCarouselItemViewModel CarouselItemViewModel { get; }

		/// <summary>
		/// Check IProgramsManager for detailed info
		/// </summary>
		public IUserProgramsManager UserProgramsManager { get; }

		public ProgramsCarouselModel HomeProgramsCarouselModel { get; }

		/// <summary>
		/// Get current state of Goals actions.
		/// </summary>
		public HomeBehaviorGoalsModel HomeBehaviorGoalSectionModel { get; private set; }

		public CoachingModel CoachingModel { get; }

		/// <summary>
		/// Assigned in Start, not in the constructor. ScreenAppearing and ScreenDisappeared
		/// dereference it, so they rely on Start having run first.
		/// </summary>
		IUserGoalDataManager _userGoalsManager;

		#region Programs section

		ICommand _itemClickCommand;

		ICommand _openProgramsCommand;

		ICommand _takeHealthAssesmentCommand;

		ICommand _viewProfileCommand;

		ICommand _viewFeedbackCommand;

		ICommand _signOutCommand;

		ICommand _rescheduleConsultationCommand;

		ICommand _cancelCallCommand;

		#endregion

		/// <summary>
		/// Only stores dependencies and builds the carousel and coaching models. The goals model
		/// and the tile list are created later, in Start.
		/// </summary>
		public HomeViewModel(IMembershipService membershipService,
			IProgramsManager programsManager, IWebOpener webOpener,
			ILocalMessageService localMessageService, ILoginDataManager loginDataManager,
			IGoalService goalService, ICoachSchedulerDataManager coachSchedulerDataManager)
		{
			ProgramsManager = programsManager;
			WebOpener = webOpener;
			LocalMessageService = localMessageService;
			LoginDataManager = loginDataManager;
			_goalService = goalService;

			UserProgramsManager = programsManager?.CurrentUserProgramsManager;
			HomeProgramsCarouselModel = new ProgramsCarouselModel(programsManager, membershipService);
			CarouselItemViewModel = new ProgramCarouselItemViewModel(HomeProgramsCarouselModel);

			CoachingModel = new CoachingModel(coachSchedulerDataManager, membershipService);
		}

		public override void Start()
		{
			//Pleaae leave it before GoalSection vm creating
			_userGoalsManager = _goalService.GetCurrentUserGoalDataManager();
			// The goals model wraps the manager fetched on the line above, so that assignment has
			// to come first.
			HomeBehaviorGoalSectionModel = new HomeBehaviorGoalsModel(_userGoalsManager);

			// Tiles are ordered carousel, coaching, meal plans. The coaching tile starts as the
			// plain coaching item because no scheduler state is known yet; UpdateCoachingAsync may
			// replace it later. Tiles get a weak reference to this view model for their command
			// callbacks.
			var items = new List<IHomeLandingPageItem>
			{
				CarouselItemViewModel,
				GetCoachItemViewModel(),
				new MealPlansHomeLandingItemViewModel( new WeakReference<ILandingPageCommandsProvider>(this)),
			};

			// Assigning through the Source setter raises a property change, so bound views pick up
			// the new collection.
			Source = new MvxObservableCollection<IHomeLandingPageItem>(items);
		}

		public override void ScreenAppearing()
		{
			// Starts a timed analytics event for the home display each time the screen appears.
			Analytics.TrackTimedEventStart(AnalyticsUXRoute.HomeTabBar.Display());

			// The three refreshes run concurrently without being awaited, so the screen shows
			// before any of them finishes. Their results arrive later through property setters and
			// through replacement of items in Source.
			TaskHelper.RunNotAwaited(CarouselItemViewModel.InitProgramsCarouselAsync(new WeakReference<ICarouselItemCommandsProvider>(this)));

			TaskHelper.RunNotAwaited(UpdateGoalsSectionAsync());

			TaskHelper.RunNotAwaited(UpdateCoachingAsync());
			// This subscription pairs with the removal in ScreenDisappeared, so the handler is
			// attached only while the screen is visible. When synchronization loads data, the
			// handler rebuilds the goals section.
			_userGoalsManager.StartDelayedSyncronization();
			_userGoalsManager.UserGoalsDataLoaded += UserGoalsDataChanged;
		}

		public override void ScreenDisappeared()
		{
			_userGoalsManager.UserGoalsDataLoaded -= UserGoalsDataChanged;
			base.ScreenDisappeared();
		}

		/// <summary>
		/// Rebuilds the goals section in a background task rather than blocking the thread that
		/// raised the event.
		/// </summary>
		void UserGoalsDataChanged(object sender, EventArgs e)
		{
			TaskHelper.RunNotAwaited(UpdateGoalsSectionAsync());
		}

		/// <summary>
		/// Command descriptor to redirect to goals category page
		/// </summary>
		/// <value>The go to goal category command.</value>
		public ICommand GoToGoalCategoryCommand => new AlbevanCommand(RedirectToGoalsCategory);

		/// <summary>
		/// Because of ConfigureAwait(false), the setter and its property-change notifications may
		/// run off the UI thread.
		/// </summary>
		async Task UpdateGoalsSectionAsync()
		{
			var newGoalSectionVM = await GetGoalViewModel().ConfigureAwait(false);
			GoalSectionViewModel = newGoalSectionVM;
		}

		/// <summary>
		/// Returns a NoGoalsEver tile when loading fails or times out, so the user still has a way
		/// into the goal categories. If the tracking state matches none of the three cases, it
		/// returns null and the section is cleared.
		/// </summary>
		async Task<IGoalSectionViewModel> GetGoalViewModel()
		{
			IGoalSectionViewModel model = null;

			if (await EnsureGoalsDataLoadedAsync())
			{
				switch (HomeBehaviorGoalSectionModel.GetUserGoalsTrackState())
				{
					case UserGoalsTrackingState.NoGoalsEver:
						model = new NoGoalsEverViewModel
						{
							ButtonCommand = GoToGoalCategoryCommand
						};
						break;
					case UserGoalsTrackingState.NoActiveGoals:
						model = new NoCurrentActiveGoalsViewModel
						{
							ButtonCommand = GoToGoalCategoryCommand
						};
						break;

					case UserGoalsTrackingState.HasActiveGoals:
						// Passes this view model in along with the membership and navigation
						// services.
						model = new ActiveGoalsViewModel(this,
							MembershipService, NavigationService);
						break;
				}
			}
			else
			{
				model = new NoGoalsEverViewModel
				{
					ButtonCommand = GoToGoalCategoryCommand
				};
			}

			return model;
		}

		/// <summary>
		/// Fetches the coaching state and swaps the coaching tile only when the request succeeded
		/// and its named token was not cancelled in the meantime. On a failed request the current
		/// tile stays in place.
		/// </summary>
		private async Task UpdateCoachingAsync()
		{
			var token = TokensController.GetCToken(_tokenUpdateCoachingStatus);

			var coachingStateResponse = await CoachingModel.GetCoachingState(true, token)
											.ConfigureAwait(false);

			if (token.IsCancellationRequested)
				return;

			if (coachingStateResponse.Success)
			{
				UpdateCoachingItem(coachingStateResponse.Result);
			}
		}

		private void UpdateCoachingItem(CoachingViewModel.CoachingState state)
		{
			// Decides whether the tile must be replaced. A different tile type always needs
			// replacing. Two reschedule tiles are replaced only when their registration ids
			// differ. Otherwise the old tile is kept, which avoids a needless list change.
			// Example: an old plain coaching tile and a new reschedule tile have different types,
			// so the result is true and the tile is replaced.
			Func<ICoachingItemViewModel, ICoachingItemViewModel, bool> IsNeedToUpdateSourceCell = (oldItem, newItem) =>
			{
				if (oldItem.GetType() != newItem.GetType())
					return true;

				if (oldItem is HealthRescheduleItemViewModel oldRescheduleItem &&
				    newItem is HealthRescheduleItemViewModel newRescheduleItem)
					return oldRescheduleItem.Registration.Id != newRescheduleItem.Registration.Id;

				return false;
			};

			var newCoachingItem = GetCoachItemViewModel(state);

			try
			{
				// Finds the first coaching tile; if Source holds none, nothing is replaced.
				// Replacing by index keeps the tile in the same position in the list.
				var oldItem = Source.FirstOrDefault(item => item is ICoachingItemViewModel) as ICoachingItemViewModel;
				if (oldItem != null && IsNeedToUpdateSourceCell(oldItem, newCoachingItem))
				{
					var index = Source.IndexOf(oldItem);
					Source[index] = newCoachingItem;
				}
			}
			catch (ArgumentNullException ex)
			{
				ex.TrackException();
			}
			catch (Exception ex)
			{
				ex.TrackException();
			}
		}

		/// <summary>
		/// Chooses the tile from the scheduler state. Only ConsultScheduled gives the reschedule
		/// tile carrying the consultation info. A null state, as Start passes, or any other mode
		/// gives the plain coaching tile.
		/// </summary>
		private ICoachingItemViewModel GetCoachItemViewModel(CoachingViewModel.CoachingState state = null)
		{
			ICoachingItemViewModel item;
			if (state?.Mode == CoachSchedulerState.ConsultScheduled)
				item = new HealthRescheduleItemViewModel(state?.ConsInfo, new WeakReference<ILandingPageCommandsProvider>(this));
			else
				item = new HealthCoachingItemViewModel(new WeakReference<ILandingPageCommandsProvider>(this));

			return item;
		}

		/// <summary>
		/// Returns true at once when the model says no download is needed. Otherwise it raises the
		/// loading flag and waits at most LoadingGoalsDataTimeout for the download. It succeeds
		/// only if the download reported success and the DownloadingGoals token was not cancelled,
		/// which sign-out does. A TimeoutException gives false, and the finally block clears the
		/// loading flag on every path.
		/// </summary>
		async Task<bool> EnsureGoalsDataLoadedAsync()
		{
			if (HomeBehaviorGoalSectionModel.GoalsMustBeLoaded)
			{
				var token = TokensController.GetCToken(_tokenDownloadingGoals);
				try
				{
					IsGoalsLoading = true;
					var loadResult = await TaskHelper.WithTimeout(
						HomeBehaviorGoalSectionModel.DownloadGoalsAsync(),
						LoadingGoalsDataTimeout); // Timeout;

					var success = loadResult.Success;
					return success && !token.IsCancellationRequested;
				}
				catch (TimeoutException)
				{
					return false;
				}
				finally
				{
					IsGoalsLoading = false;
				}
			}

			return true;
		}

		#region Properties

		MvxObservableCollection<IHomeLandingPageItem> _source = new MvxObservableCollection<IHomeLandingPageItem>();
		public MvxObservableCollection<IHomeLandingPageItem> Source
		{
			get => _source;
			set => SetProperty(ref _source, value);
		}

		#region Goals section properties

		IGoalSectionViewModel _goalSectionViewModel;
		/// <summary>
		/// Setting the section also re-raises IsAnimatedBackgroundVisible, because that value
		/// depends on the section's type.
		/// </summary>
		public IGoalSectionViewModel GoalSectionViewModel
		{
			get => _goalSectionViewModel;
			set
			{
				SetProperty(ref _goalSectionViewModel, value);
				RaisePropertyChanged(() => IsAnimatedBackgroundVisible);
			}
		}

		/// <summary>
		/// Re-raises IsAnimatedBackgroundVisible as well, since loading forces the background on.
		/// </summary>
		public bool IsGoalsLoading
		{
			get => _isGoalsLoading;
			set
			{
				SetProperty(ref _isGoalsLoading, value);
				RaisePropertyChanged(() => IsAnimatedBackgroundVisible);
			}
		}

		public void RedirectToGoalsCategory()
		{
			NavigationService.Navigate<GoalCategoryViewModel>();
		}

		private bool _isGoalsLoading;

		private bool _isSectionOpenedLastState;

		public bool IsSectionOpenedLastState
		{
			get => _isSectionOpenedLastState;
			set => SetProperty(ref _isSectionOpenedLastState, value);
		}

		/// <summary>
		/// The background shows while goals are loading, and otherwise for any section that is not
		/// ActiveGoalsViewModel, including null. Example: with loading false and a
		/// NoCurrentActiveGoalsViewModel section, the type check fails, so the result is true.
		/// </summary>
		public bool IsAnimatedBackgroundVisible
		{
			get
			{
				if (IsGoalsLoading)
					return true;

				return !(GoalSectionViewModel?.GetType() == typeof(ActiveGoalsViewModel));
			}
		}

		#endregion Goals section properties

		void GoToProfile()
		{
			Extensions.AnalyticsEx.TrackAction("Profile", AnalyticsTitle);
			NavigationService.Navigate<ProfileViewModel>();
		}

		/// <summary>
		/// Lazily creates one command shared by all tiles and dispatches on each tile's runtime
		/// type. Carousel taps do nothing here, because the carousel is initialised with this view
		/// model as its command provider. Tile types with no matching case are also ignored.
		/// </summary>
		public ICommand ItemClickCommand
		{
			get
			{
				return _itemClickCommand ?? (_itemClickCommand = new AlbevanCommand<IHomeLandingPageItem>(item =>
				{
					switch (item)
					{
						case ProgramCarouselItemViewModel _:
							break;

						case HealthCoachingItemViewModel _:
							Extensions.AnalyticsEx.TrackAction("Coaching", AnalyticsTitle);
							NavigationService.Navigate<CoachingViewModel>();
							break;

						case HealthRescheduleItemViewModel _:
							Extensions.AnalyticsEx.TrackAction("Button: Reschedule Call", AnalyticsTitle);
							NavigationService.Navigate<CoachingViewModel>();
							break;

						case MealPlansHomeLandingItemViewModel _:
							OpenMealPlans();
							break;

					}
				}));
			}
		}

		/// <summary>
		/// Opens the meal-plans program through the shared program path. The timed event started
		/// here is ended inside OpenProgramDetailsAsync.
		/// </summary>
		void OpenMealPlans()
		{
			Analytics.TrackTimedEventStart(AnalyticsUXRoute.MealPlanTile.Display());
			Extensions.AnalyticsEx.TrackAction("Meal Plans", AnalyticsTitle);
			OpenProgramDetailsAsync(CYRINO.Health.Core.Modules.Programs.ProgramsManager.MealsMadeEasyProgramId);
		}

		public ICommand ViewProfileCommand =>
			_viewProfileCommand ??
			(_viewProfileCommand = new AlbevanCommand(GoToProfile, this.CanExecuteCommand()));

		/// <summary>
		/// Catches cancellation, so an aborted questionnaire load only hides the blocking loader
		/// instead of surfacing an error.
		/// </summary>
		public ICommand TakeHealthAssesmentCommand =>
			_takeHealthAssesmentCommand ??
			(_takeHealthAssesmentCommand = new AlbevanAsyncCommand(async () =>
			{
				try
				{
					var token = TokensController.GetCToken(_tokenTakeHealthAssessment);
					Extensions.AnalyticsEx.TrackAction("Go to App: Health Assessment", AnalyticsTitle);
					await this.OpenHealthAssessmentQuestionnaire(MembershipService.CurrentMember.PartyId, token);
				}
				catch (OperationCanceledException)
				{
					ShowBlockingLoader = false;
				}
			}, null, true));

		/// <summary>
		/// Each call returns a new command bound to one program and an optional status, and every
		/// such command routes to OpenProgramDetailsAsync.
		/// </summary>
		public ICommand GetOpenProgramCommand(Guid programId, Guid? userProgramStatusId, UserProgramStatus.UserProgramStates? expectedStatus)
		{
			return new AlbevanCommand(() => OpenProgramDetailsAsync(programId, userProgramStatusId, expectedStatus));
		}

		/// <summary>
		/// Returns at once and does the work on a thread-pool task. It does nothing while a
		/// blocking loader is showing, so repeated taps do not start a second open. When the user
		/// programs are not prepared, it shows a loader, prepares the cache, then either opens the
		/// program or runs the default failure handling, and finally hides the loader. If the token
		/// is cancelled, it returns before hiding the loader; CancelBlockingDownload hides it in
		/// its finally block.
		/// </summary>
		void OpenProgramDetailsAsync(
			Guid programId,
			Guid? userProgramStatusId = null,
			UserProgramStatus.UserProgramStates? expectedStatus = null)
		{
			if (ShowBlockingLoader)
				return;

			var token = TokensController.GetCToken(_tokenMealsPlans);

			var prepareProgramsTask = Task.Run(async () =>
			{
				bool isMealsMadeEasy = programId == CYRINO.Health.Core.Modules.Programs.ProgramsManager.MealsMadeEasyProgramId;
				//Load programs, if they are not loaded yet
				if (!ProgramsManager.CurrentUserProgramsManager.IsPrepared)
				{
					var message = isMealsMadeEasy
						? "Hope you're hungry. We're loading tasty meal plans for you!"
						: "We think you're really going to like this one. Hold on while it loads!";

					this.ShowBlockingLoaderWithMessage(true, message);
					var status = await UserProgramsManager.PrepareProgramsCacheAsync();

					if (token.IsCancellationRequested)
						return;

					if (status == NetworkStatus.Success)
						await this.OpenProgram(programId, userProgramStatusId, expectedStatus, token);
					else
						await this.DefaultHandlingOnFailedResponse(status);

					this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
				}

				//Open program details
				else
				{
					await this.OpenProgram(programId, userProgramStatusId, expectedStatus, token);
				}
				// The meal-plan timed event ends even when preparation failed. It does not end
				// when cancellation returned early, since that path exits above.
				if (isMealsMadeEasy)
				{
					Analytics.TrackTimedEventEnd(AnalyticsUXRoute.MealPlanTile.Display());
				}
			});
		}

		public ICommand OpenProgramsListCommand =>
			_openProgramsCommand ??
			(_openProgramsCommand = new AlbevanAsyncCommand(async () =>
			{
				Extensions.AnalyticsEx.TrackAction("Go to Programs", AnalyticsTitle);
				await this.OpenProgramList();
			}, this.CanExecuteCommand()));

		public ICommand ViewFeedbackCommand =>
			_viewFeedbackCommand ??
			(_viewFeedbackCommand = new AlbevanAsyncCommand(async () =>
			{
				Extensions.AnalyticsEx.TrackAction("Go to App: Member Advantage", AnalyticsTitle);
				WebOpener.OpenWebPage(WebAppResolverType.Feedback);
			}, this.CanExecuteCommand()));

		public ICommand SignOutCommand =>
			_signOutCommand ??
			(_signOutCommand = new AlbevanAsyncCommand(async () =>
			{
				// On confirmation, it first cancels any goals download, so a pending
				// EnsureGoalsDataLoadedAsync returns false. It then logs out and drops the goals
				// model.
				var result = await AlertDialogService.ShowConfirmationDialog(Strings.SignOut, Strings.SignOutMessage, Strings.SignOut, "Cancel");
				if (result)
				{
					TokensController.CancelCToken(_tokenDownloadingGoals);
					LoginDataManager.LogOut();
					HomeBehaviorGoalSectionModel = null;
				}
			}));

		/// <summary>
		/// Rescheduling removes the current booking, opens the scheduler in rescheduling mode, and
		/// rebuilds the coaching tile from what the scheduler returns. Serialized consultation
		/// info, when present, is deserialized into the new state. If removal fails, the default
		/// failure handling runs and the tile is left unchanged. The loader is hidden after either
		/// branch.
		/// </summary>
		public ICommand RescheduleConsultationCommand
		{
			get
			{
				return _rescheduleConsultationCommand ??
				(_rescheduleConsultationCommand = new AlbevanAsyncCommand<ReservationRegistrationResponse>(
				async (registration) => {
					Extensions.AnalyticsEx.TrackAction("Button: Reschedule Call", AnalyticsTitle);

					if (await AlertDialogService.ShowConfirmationDialog(null, "Are you sure you want to reschedule your call?",
					                                                    "Reschedule Call", "Keep Existing"))
					{
						this.ShowBlockingLoaderWithMessage(true, CoachingConsultationLoadingMessage);

						// The existing booking is removed before the scheduler opens. If the
						// scheduler returns null, the tile switches back to the booking item
						// because the booking is gone.
						var removingResponse = await CoachingModel.RemoveBookingAsync(registration.Id);

						switch (removingResponse.Status)
						{
							case NetworkStatus.Success:
								var navObj = await NavigationService.Navigate<ScheduleOverviewViewModel, ScheduleOverviewViewModel.ScheduleOverviewParameter, CoachingViewModel.CoachingNavigationObj>
								                                        (new ScheduleOverviewViewModel.ScheduleOverviewParameter()
								                                         {
								                                         	IsRescheduling = true
								                                         });

								if (navObj != null)
								{
									var newState = new CoachingViewModel.CoachingState { Mode = navObj.Mode };
									if (!navObj.SerializedConsInfo.IsEmpty())
										newState.ConsInfo = JsonConvert.DeserializeObject<ReservationRegistrationResponse>(navObj.SerializedConsInfo);

									UpdateCoachingItem(newState);
								}
								else
								{
									UpdateCoachingItem(new CoachingViewModel.CoachingState { Mode = CoachSchedulerState.NoConsults });
								}
								break;
							default:
								await this.DefaultHandlingOnFailedResponse(removingResponse.Status);
								break;
						}

						this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
					}
				}));
			}
		}

		/// <summary>
		/// Cancelling removes the booking. On success, a toast is shown on the main thread and the
		/// tile reverts to the plain coaching item through the NoConsults state.
		/// </summary>
		public ICommand CancelCallCommand
		{
			get
			{
				return _cancelCallCommand ??
				(_cancelCallCommand = new AlbevanAsyncCommand<ReservationRegistrationResponse>(
				async (registration) => {
					Extensions.AnalyticsEx.TrackAction("Button: Cancel Call", AnalyticsTitle);

					if (await AlertDialogService.ShowConfirmationDialog(null, "Are you sure you want to cancel your call?",
					                                                    "Cancel Call", "Keep Existing"))
					{
						this.ShowBlockingLoaderWithMessage(true, CoachingConsultationLoadingMessage);

						var response = await CoachingModel.RemoveBookingAsync(registration.Id);

						switch (response.Status)
						{
							case NetworkStatus.Success:
								InvokeOnMainThread( () =>
								{
									ToastService.ShowMessage($"Your consultation call has been cancelled", ToastType.CoachSchedule);
								});
								UpdateCoachingItem(new CoachingViewModel.CoachingState{ Mode = CoachSchedulerState.NoConsults });
								break;
							default:
								await this.DefaultHandlingOnFailedResponse(response.Status);
								break;
						}

						this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
					}
				}));
			}
		}

		#endregion

		/// <summary>
		/// Used for back presses and on finish. While a blocking loader is showing, it cancels
		/// every named token and reports the press as handled. Otherwise, on iOS, it tries to
		/// cancel carousel program preparation and reports handled if that succeeds. An
		/// ObjectDisposedException is logged, and the loader is hidden on every path, even when
		/// nothing was cancelled.
		/// </summary>
		public bool CancelBlockingDownload()
		{
			try
			{
				if (ShowBlockingLoader)
				{
					TokensController.CancelAllCTokens();
					return true;
				}

				//for iOS only
				if (AppRes.Platform == PlatformType.iOS
				    && CarouselItemViewModel.TryCancelProgramsPreparing())
					return true;
			}
			catch (ObjectDisposedException ex)
			{
				Logger.Debug(ex.TraceMessage());
			}
			finally
			{
				this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
			}

			return false;
		}

		/// <summary>
		/// Returning true tells the caller the back press was consumed by cancelling a download.
		/// </summary>
		public override Task<bool> OnBackPressed()
		{
			return Task.FromResult(CancelBlockingDownload());
		}

		/// <summary>
		/// Cancels carousel preparation unconditionally, then any blocking work, before the base
		/// teardown runs.
		/// </summary>
		public override void OnFinished()
		{
			CarouselItemViewModel.TryCancelProgramsPreparing();
			CancelBlockingDownload();
			base.OnFinished();
		}


		/// <summary>
		/// Stores whether the goals section was last opened or closed, raising a property change
		/// through SetProperty.
		/// </summary>
		public void OnSectionToggle(bool isOpened)
		{
			IsSectionOpenedLastState = isOpened;
		}

		/// <summary>
		/// Goes to the profile screen and tracks the same Profile analytics action as the profile
		/// command.
		/// </summary>
		public void RedirectToAllGoals()
		{
			GoToProfile();
		}
	}
}
