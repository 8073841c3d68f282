/*
 * Builds the profile screen's list each time the screen appears: a header for the current member,
 * then goal rows built from the goal data manager's cached data, then one health assessment row.
 * Goal data is fetched from the server first when the manager reports that it must load. Loading
 * runs under UpdateCts, whose token is checked between steps so that a back press stops the build
 * before ItemsSource is replaced. The assessment rows carry commands that open the questionnaire
 * or the recommendations, and each cancels any earlier opening through the shared
 * ScreenOpeningCts. A failed network response runs the default failure handling and then goes
 * back, which cancels both sources.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MvvmCross.Plugins.File;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels.Extensions.Openers;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Util;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Goals;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.HealthAssessment;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile
{
	public class ProfileViewModel : AlbevanViewModel
	{
		protected readonly IWebOpener WebOpener;
		protected readonly IUserGoalDataManager UserGoalDataManager;
		protected readonly IHealthAssessmentDataManager AssessmentDataManager;

		/// <summary>
		/// Created at the start of each ScreenAppearing and disposed and cleared in its finally
		/// block; OnBackPressed cancels it to stop a load in progress.
		/// </summary>
		protected CancellationTokenSource UpdateCts;
		/// <summary>
		/// Each assessment command cancels the previous source and then replaces it, so only the
		/// latest screen opening keeps a live token.
		/// </summary>
		protected CancellationTokenSource ScreenOpeningCts;

		readonly ILoginService _loginService;
		readonly IMvxFileStore _fileStore;
		readonly IMvxFileStoreAsync _mvxFileStoreAsync;

		/// <summary>
		/// Read on every access, so it gives the member current at that moment rather than at
		/// construction.
		/// </summary>
		private IMember Member { get { return MembershipService.CurrentMember; } }

		public ProfileViewModel(IWebOpener webOpener, IGoalService goalService, IHealthAssessmentDataManager assessmentDataManager, ILoginService loginService,
			IMvxFileStore fileStore, IMvxFileStoreAsync mvxFileStoreAsync)
		{
			WebOpener = webOpener;
			// Only the current user's goal data manager is kept; the goal service itself is not
			// stored.
			UserGoalDataManager = goalService.GetCurrentUserGoalDataManager();
			AssessmentDataManager = assessmentDataManager;
			_loginService = loginService;
			_fileStore = fileStore;
			_mvxFileStoreAsync = mvxFileStoreAsync;

			DisplayTitle = "Your Profile";
			AnalyticsTitle = "Profile";
		}

		/// <summary>
		/// Starts non-null so views can bind before the first load; loads replace its contents, not
		/// the instance.
		/// </summary>
		private MvxObservableCollection<BaseListItemViewModel> _itemsSource = new MvxObservableCollection<BaseListItemViewModel>();
		public MvxObservableCollection<BaseListItemViewModel> ItemsSource
		{
			get { return _itemsSource; }
			protected set { SetProperty(ref _itemsSource, value); }
		}

		/// <summary>
		/// As an async void method its exceptions cannot reach the caller, so every failure is
		/// caught here.
		/// </summary>
		public override async void ScreenAppearing()
		{
			base.ScreenAppearing();
			try
			{
				this.ShowBlockingLoaderWithMessage(true, "Your profile is loading. Just a moment!");

				UpdateCts = new CancellationTokenSource();
				var token = UpdateCts.Token;

				var items = new List<BaseListItemViewModel>();

				items.Add(new HeaderItemViewModel(Member.MemberFirstName, MembershipService, _fileStore, _mvxFileStoreAsync, NavigationService, this));
				token.ThrowIfCancellationRequested();

				// If goal loading fails, the error handling goes back and cancels UpdateCts, so
				// the token check after the cache read throws and the list is left unchanged.
				await LoadUserGoalsIfNeededAsync(token);
				
				items.AddRange(GetUserGoalsFromCache());
				token.ThrowIfCancellationRequested();

				// Null when the assessment request fails, but that path has already cancelled the
				// token, so the next check throws before the null is added.
				var ha = await GetHealthAssessmentItemAsync(token);
				token.ThrowIfCancellationRequested();
				items.Add(ha);

				// Replaces the contents of the existing collection, so bindings to ItemsSource
				// stay attached.
				ItemsSource.ReplaceWith(items);
			}
			catch (OperationCanceledException)
			{
				// Cancellation means the screen is being left, so nothing is reported.
				return;
			}
			catch (Exception ex)
			{
				// Other failures are tracked and the list keeps its previous contents.
				ex.TrackException(false);
			}
			finally
			{
				// Runs on every path, including cancellation, so the blocking loader is hidden.
				this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");

				// Nulled after disposal so a later CancelViewModelUpdate does nothing instead of
				// cancelling a disposed source.
				UpdateCts?.Dispose();
				UpdateCts = null;
			}
		}

		private ICommand _openAccountPageCommand;
		public ICommand OpenAccountPageCommand
		{
			get
			{
				// Created on first access and reused afterwards.
				return _openAccountPageCommand ?? (_openAccountPageCommand = new AlbevanAsyncCommand(async () =>
				{
					await SsoChecker.ExecuteWithUpdatingSsoIfNeedAsync(this, () =>
					{
						"Account".TrackAction(AnalyticsTitle);
						Analytics.TrackView("Account Info", null);
						WebOpener.OpenWebPage(WebAppResolverType.AccountAccess, false);
					});
				}));
			}
		}

		/// <summary>
		/// A completed assessment with a result gives a completed item with update and
		/// recommendations commands. A completed assessment without a result, or one never taken,
		/// gives a take-assessment item. A failed request returns null after the error handling has
		/// gone back.
		/// </summary>
		private async Task<BaseListItemViewModel> GetHealthAssessmentItemAsync(CancellationToken token)
		{
			BaseListItemViewModel item = null;

			if (MembershipService.CurrentMember.HealthAssessmentCompleted)
			{
				// Cached recommendations are used first, so the server is asked only when nothing
				// is cached.
				var assessmentResponse = await GetAssessmentAsync();
				token.ThrowIfCancellationRequested();

				if (assessmentResponse.Success)
				{
					if (assessmentResponse.Result != null)
					{
						item = new CompletedAssessmentItemViewModel(assessmentResponse.Result.SubmittedDate)
						{
							ActionLinkCommand = new AlbevanAsyncCommand(async () =>
							 {
								 "Update Your Assessment".TrackAction(AnalyticsTitle);

								 // Cancelling before replacing stops an earlier opening that is
								 // still in progress.
								 ScreenOpeningCts?.Cancel();
								 ScreenOpeningCts = new CancellationTokenSource();
								 await this.OpenHealthAssessmentQuestionnaire<AlbevanViewModelParameter>(Member.PartyId, ScreenOpeningCts.Token);
							 }),
							ClickCommand = new AlbevanAsyncCommand(async () =>
							 {
								 "Health Assessment Recommendations".TrackAction(AnalyticsTitle);

								 ScreenOpeningCts?.Cancel();
								 ScreenOpeningCts = new CancellationTokenSource();
								 await this.OpenHealthAssessmentRecomendations<AlbevanViewModelParameter>(Member.PartyId, ScreenOpeningCts.Token);

							 })
						};
					}
					else
					{
						// A successful response with no result is treated like an assessment that
						// was never taken.
						item = new AssessmentItemViewModel()
						{
							ClickCommand = new AlbevanAsyncCommand(async () =>
							{
								ScreenOpeningCts?.Cancel();
								ScreenOpeningCts = new CancellationTokenSource();
								"Take Assessment".TrackAction(AnalyticsTitle);

								await this.OpenHealthAssessmentQuestionnaire<AlbevanViewModelParameter>(Member.PartyId, ScreenOpeningCts.Token);
							}
							)
						};
					}
				}
				else
				{
					token.ThrowIfCancellationRequested();
					// The item stays null here.
					await HandleErrorMessageAsync(assessmentResponse.Status, token);
				}
			}
			else
			{
				// Same take-assessment item as above, but without action tracking.
				item = new AssessmentItemViewModel()
				{
					ClickCommand = new AlbevanAsyncCommand(async () =>
					{
						ScreenOpeningCts?.Cancel();
						ScreenOpeningCts = new CancellationTokenSource();
						await this.OpenHealthAssessmentQuestionnaire<AlbevanViewModelParameter>(Member.PartyId, ScreenOpeningCts.Token);
					}
					)
				};
			}
			return item;
		}

		void CancelViewModelUpdate()
		{
			UpdateCts?.Cancel();
		}

		void CancelScreenOpening()
		{
			ScreenOpeningCts?.Cancel();
		}

		/// <summary>
		/// A cached result is wrapped as a successful response so the caller handles both sources
		/// the same way.
		/// </summary>
		private async Task<ResponseWrapper<DBHealthAssessmentResult>> GetAssessmentAsync()
		{
			var ar = AssessmentDataManager.GetCachedRecomendations();
			if (ar != null)
				return new ResponseWrapper<DBHealthAssessmentResult>(NetworkStatus.Success, ar);

			return await AssessmentDataManager.GetHealthAssasmentAsync(Member.PartyId);

		}

		/// <summary>
		/// When MustLoadData is false nothing is fetched and the existing cache is used as it is.
		/// </summary>
		private async Task LoadUserGoalsIfNeededAsync(CancellationToken token)
		{
			if (UserGoalDataManager.MustLoadData)
			{
				var responseWrapper = await UserGoalDataManager.GetUserGoalsFromServerAsync();

				if (responseWrapper.Failed)
				{
					token.ThrowIfCancellationRequested();
					await HandleErrorMessageAsync(responseWrapper.Status, token);
				}
			}
		}

		/// <summary>
		/// Example: two open goals started in January and March plus one ended goal give a caption,
		/// the January goal numbered 1, the March goal numbered 2, an "Add Goal" button, a "Goal
		/// History" caption and the ended goal.
		/// </summary>
		private List<BaseListItemViewModel> GetUserGoalsFromCache()
		{
			var result = new List<BaseListItemViewModel>();
			var userGoals = UserGoalDataManager.UserGoalsData;

			if (userGoals.IsEmpty())
			{
				result.Add(new NoGoalsEverItemViewModel());
			}
			else if (userGoals.All(ug => ug.EndDate != null))
			{
				// Every goal has an end date, so there are goals but none is active.
				result.Add(new NoActiveGoalsItemViewModel());
			}
			else
			{
				// Active goals are numbered from 1 in order of start date.
				var activeGoals = userGoals
					.Where(ug => ug.EndDate == null)
					.OrderBy((ug) => ug.StartDate)
					.Select((g, i) => new ActiveGoalItemViewModel(g, i + 1))
					.ToList();

				result.Add(new GoalsSectionCaptionItemViewModel());
				result.AddRange(activeGoals);
				// Adding is offered only while fewer than three goals are active.
				if (activeGoals.Count < 3)
				{
					result.Add(new SingleButtonItemViewModel("Add Goal"));
				}
			}

			// The history section is added regardless of the branch above, so it can follow either
			// the no-active-goals item or the active goals.
			if (userGoals.Any(ug => ug.EndDate != null))
			{
				// Ended goals are listed with the most recently ended first.
				var historyGoals = userGoals
					.Where(ug => ug.EndDate != null)
					.OrderByDescending(ug => ug.EndDate)
					.Select((g, i) => new HistoryGoalItemViewModel(g))
					.ToList();

				result.Add(new SectionCaptionItemViewModel("Goal History"));
				result.AddRange(historyGoals);
			}

			return result.ToList();
		}

		/// <summary>
		/// The token is checked after the failure handling, so a cancellation during it skips the
		/// extra back navigation.
		/// </summary>
		private async Task HandleErrorMessageAsync(NetworkStatus status, CancellationToken token)
		{
			await this.DefaultHandlingOnFailedResponse(status);

			token.ThrowIfCancellationRequested();
			await OnBackPressed();
		}

		/// <summary>
		/// Stops both loading and any screen opening before the base back handling runs.
		/// </summary>
		public override Task<bool> OnBackPressed()
		{
			CancelViewModelUpdate();
			CancelScreenOpening();
			return base.OnBackPressed();
		}
	}
}
