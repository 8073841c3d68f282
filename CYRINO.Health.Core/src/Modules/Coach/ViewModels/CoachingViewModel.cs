/*
 * Runs the coaching screen. On Initialize it checks the connection, loads a CoachingState through
 * CoachingModel, and turns the state's mode into two button slots (command, title and style) plus
 * the status fields the view binds to. State reaches UpdateViewModelState from two places: the
 * model, through UpdateCoachingAsync, and the scheduler screen, whose CoachingNavigationObj result
 * UpdateByParameter rebuilds from JSON. Every applied state is kept in CachedCoachingState, and
 * the cancel and reschedule commands read the booking id from it. Commands are built lazily and
 * cached in backing fields. Opening the shop sets a flag so the next ScreenAppeared reloads
 * coaching from the server.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.AlertDialogs;
using Dialogs = CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Health.Core.Services.Calendar;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using Newtonsoft.Json;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using System.Threading.Tasks;
using System.Threading;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels
{
    public class CoachingViewModel : AlbevanViewModel
	{
		/// <summary>
		/// Fallback text used whenever the coaching status has a null StatusMessage, both in the
		/// bindings helper and in the ConsultsNotAvailable case.
		/// </summary>
		private const string NoCoachingPurchasedStatusMessage = "Ready to talk to a coach?";
        private const string ShopForCallsTitle = "Shop for Calls";
		private const string LearnAboutCoachingTitle = "Learn About Coaching";
		private const string ScheduleAConsultationTitle = "Schedule a Consultation";
		private const string CancelCallTitle = "Cancel Call";
		private const string RescheduleCallTitle = "Reschedule Call";
		private const string AskACoachTitle = "Ask a Coach";
        private const string AddToCalendarTitle = "Add to Calendar";

		/// <summary>
		/// These names match the CoachingNavigationObj property names one for one.
		/// </summary>
		private const string ModeName = "Mode";
		private const string IsNeedToShowToastMessageName = "IsNeedToShowToastMessage";
		private const string SerializedCoachingStatusName = "SerializedCoachingStatus";
		private const string SerializedConsInfoName = "SerializedConsInfo";

		/// <summary>
		/// In-memory snapshot the screen is drawn from. Mode picks the button layout,
		/// CoachingStatus feeds availability, counts and message, ConsInfo holds the booked call
		/// (its Id, Start and End are read here), and the toast flag asks for a scheduled-call
		/// toast.
		/// </summary>
		public class CoachingState
        {
			public CoachSchedulerState Mode { get; set; }
			public bool IsNeedToShowToastMessage { get; set; }
            public ICoachingStatus CoachingStatus { get; set; }
			public ReservationRegistrationResponse ConsInfo { get; set; }
		}

		/// <summary>
		/// Result returned by the scheduler screen. Status and booking travel as JSON strings, and
		/// an empty string means that part was not supplied; UpdateByParameter handles each case.
		/// </summary>
		public class CoachingNavigationObj : AlbevanViewModelParameter
        {
			public CoachSchedulerState Mode { get; set; }
			public bool IsNeedToShowToastMessage { get; set; }
			public string SerializedCoachingStatus { get; set; }
			public string SerializedConsInfo { get; set; }
		}

		private readonly ICoachSchedulerDataManager _coachSchedulerDataManager;
		private readonly IWebOpener _webOpener;
		private readonly IMembershipService _membershipService;
		/// <summary>
		/// Built in the constructor from the same data manager and membership service rather than
		/// injected; it is the only source of states loaded from cache or server.
		/// </summary>
		private readonly CoachingModel _coachingModel;
		private readonly ICalendarService _calendarService;

		public string ScheduleDescription => "A Brightpath Health Coach will call you on:";
        public string YouAreAllSetMessage => "You’re all set!\n";
        public string CoachingAvailableMessage => "Coaching Available";
        public string RemainigMessage => " Remaining";
        /// <summary>
        /// The bindable values below are written by UpdateViewModelState and its helper, which then
        /// refreshes the view for all of them at once with RaiseAllPropertiesChanged.
        /// </summary>
        public bool IsCoachingAvailable { get; set; }
        public bool IsCoachingUnlimited { get; set; }
        public bool IsConsultScheduled { get; set; }
        public int SessionsAvailableAmmount { get; set; }
        public string CoachingStatusMessage { get; set; }
		public string PrimaryButtonTitle { get; set; }
		public string SecondaryButtonTitle { get; set; }
		public string Date { get; set; }
		public string TimePeriod { get; set; }
		public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
		public ICommand PrimaryButtonCommand { get; set; }
		public ICommand SecondaryButtonCommand { get; set; }
		public XStyle PrimaryButtonStyle { get; set; }
		public XStyle SecondaryButtonStyle { get; set; }
        /// <summary>
        /// The last state applied. The cancel and reschedule commands take ConsInfo.Id from it, and
        /// UpdateByParameter may reuse this very object.
        /// </summary>
        public CoachingState CachedCoachingState { get; set; }

        public XStyle HeaderStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21f,
            LetterSpacing = 0.25f
        };

        public XStyle TextButtonStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12f
        };

        public XStyle PrimaryMessageStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Bold,
            Size = 17f,
            LetterSpacing = 0.2f
        };

        public XStyle SecondaryMessageStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 17f,
			LetterSpacing = 0.2f
        };

        /// <summary>
        /// Starts from the shared primary button style and keeps the background green when
        /// disabled. The NoConsults, ConsultComplete and ConsultsNotAvailable layouts use it for
        /// the primary button.
        /// </summary>
        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle)
        {
            Background_Disabled = AppRes.ColorGuide.Green
        };

        public XStyle ScheduleHeaderStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Bold,
            Size = 12f,
            LetterSpacing = 0.2f
        };

        public XStyle ScheduleDescriptionStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.2f
        };

        public XStyle ScheduleDateStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21f,
            LetterSpacing = 0.25f
        };


        public XStyle AddToCalendarButtonStyle { get; } = AppRes.StyleGuide.PrimaryButtonStyle;
        public string AddToCalendarButtonTitle { get; } = AddToCalendarTitle;

        public CoachingViewModel(IMembershipService membershipService,
                                 ICoachSchedulerDataManager coachSchedulerDataManager,
                                 IWebOpener webOpener,
                                 ICalendarService calendarService)
		{
			_membershipService = membershipService;
            _coachSchedulerDataManager = coachSchedulerDataManager;
			_webOpener = webOpener;
            _calendarService = calendarService;

			// The model is given the same data manager that the cancel and reschedule commands use
			// directly.
			_coachingModel = new CoachingModel(_coachSchedulerDataManager, _membershipService);
			DisplayTitle = "Contact a Health Coach";
		}

        #region First time load state


        /// <summary>
        /// Timed analytics bracket the whole first load. With no connection, the screen shows an
        /// alert and closes itself. Otherwise TryLoadStateAsync decides whether to render or close.
        /// </summary>
        public override async Task Initialize()
		{
			Analytics.TrackTimedEventStart(AnalyticsUXRoute.CoachingTabBar.Display());
			this.ShowBlockingLoaderWithMessage(true, "Hang on while we go get our coaches.");

			var status = await this.CheckConnection();
			if (status == NetworkStatus.Success)
			{
				await TryLoadStateAsync();
			}
			else
			{
				await AlertDialogService.ShowAlert(Dialogs.AlertDialogType.InternetFailure);
				await NavigationService.Close(this);
			}

			// Reached on both branches, so the blocking loader is always dismissed and the timed
			// event always ended, even after the screen was closed.
			this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
			Analytics.TrackTimedEventEnd(AnalyticsUXRoute.CoachingTabBar.Display());
		}

		public override void ScreenAppeared()
		{
			base.ScreenAppeared();
            // Set only by ShopCallsCommand. It is cleared before the refresh starts, so one trip
            // to the store causes one reload.
            if (_shouldForceUpdateCoachingOnReturn)
            {
                _shouldForceUpdateCoachingOnReturn = false;
                var token = TokensController.GetCToken("UpdateCoaching");
                // Fire-and-forget server reload. Its result is ignored, so a failure here leaves
                // the current bindings as they were.
                TaskHelper.RunNotAwaited(UpdateCoachingAsync(fromServer: true, token: token));
            }
		}

		/// <summary>
		/// Loads with fromServer false first so the screen can render without waiting on the
		/// server. On success it may open the coaching overview on first run, and it starts a
		/// background server refresh when the model reports the coaching as expired. Any other
		/// status gets the standard failure handling and closes the screen.
		/// </summary>
		private async Task TryLoadStateAsync()
		{
			var token = TokensController.GetCToken("LoadState");
			var coachingChangeStatus = await UpdateCoachingAsync(fromServer: false, token: token);

			// A cancelled load returns before the switch, so it neither shows an error nor closes
			// the screen.
			if (token.IsCancellationRequested)
				return;

			switch (coachingChangeStatus.Status)
			{
				case NetworkStatus.Success:
					// ProcessFirstRun may navigate to the coaching overview before the expiry
					// check below runs.
					ProcessFirstRun();
					// If coaching mode is expired when refresh it from the server
					if (_coachingModel.CoachingExpired)
					{
						// Reuses the same token, so cancelling the load also cancels this
						// background refresh.
						TaskHelper.RunNotAwaited(UpdateCoachingAsync(fromServer: true, token: token));
					}
					break;
				default:
					await this.DefaultHandlingOnFailedResponse(coachingChangeStatus.Status);
					await NavigationService.Close(this);
					break;
			}
		}
        #endregion

        /// <summary>
        /// Wraps the model call. On cancellation it returns RequestCanceled but keeps whatever
        /// result came back, so callers switching on Status can tell a cancel from a network
        /// failure. Only a successful result is cached and applied. A failed one leaves the
        /// bindings untouched and is returned for the caller to handle.
        /// </summary>
        private async Task<ResponseWrapper<CoachingState>> UpdateCoachingAsync(bool fromServer, CancellationToken token)
		{
			var coachingChangeStatus = await _coachingModel.GetCoachingState(fromServer, token);
			if (token.IsCancellationRequested)
			{
				return new ResponseWrapper<CoachingState>(NetworkStatus.RequestCanceled, coachingChangeStatus.Result);
			}

			if (coachingChangeStatus.Success)
			{
				this.CachedCoachingState = coachingChangeStatus.Result;
				UpdateViewModelState(this.CachedCoachingState);
			}

			return coachingChangeStatus;
		}

		/// <summary>
		/// The only place a mode becomes bindings. Each handled mode sets both button slots. A mode
		/// outside the four cases leaves the previous buttons in place, but the view is still
		/// refreshed, tracked and the state cached. The NoConsults and ConsultsNotAvailable cases
		/// do not set AnalyticsTitle, so TrackView reports whatever title was last set.
		/// </summary>
		private void UpdateViewModelState(CoachingState state)
		{
			switch (state.Mode)
			{
				// No booking yet: the primary button schedules a consultation. Availability,
				// counts and message come from the status through the helper.
				case CoachSchedulerState.NoConsults:
					{
                        PrimaryButtonCommand = ScheduleConsultationCommand;
                        PrimaryButtonTitle = ScheduleAConsultationTitle;
                        PrimaryButtonStyle = ButtonStyle;

                        SecondaryButtonCommand = LearnAboutCoachingCommand;
                        SecondaryButtonTitle = LearnAboutCoachingTitle;
                        SecondaryButtonStyle = AppRes.StyleGuide.SecondaryButtonStyle;

                        UpdateViewModelBindingsBasedOnCoachingStatus(state.CoachingStatus);
						break;
					}
                // After a consultation: the primary button opens Ask a Coach. AskCoachCommand
                // itself does nothing unless the helper set IsCoachingAvailable.
                case CoachSchedulerState.ConsultComplete:
                    {
						AnalyticsTitle = "Coaching: Scheduler - Post Consults";
						PrimaryButtonCommand = AskCoachCommand;
                        PrimaryButtonTitle = AskACoachTitle;
						PrimaryButtonStyle = ButtonStyle;

                        SecondaryButtonCommand = LearnAboutCoachingCommand;
						SecondaryButtonTitle = LearnAboutCoachingTitle;
                        SecondaryButtonStyle = AppRes.StyleGuide.SecondaryButtonStyle;
                        UpdateViewModelBindingsBasedOnCoachingStatus(state.CoachingStatus);
						break;
					}
				// A booking exists, so both buttons use the secondary style. CoachingStatus is not
				// read in this case, so the session counts and message keep their previous values,
				// while IsCoachingAvailable is forced to true.
				case CoachSchedulerState.ConsultScheduled:
					{
						AnalyticsTitle = "Coaching: Consult Scheduled";

						PrimaryButtonCommand = RescheduleConsultationCommand;
                        PrimaryButtonTitle = RescheduleCallTitle;
						PrimaryButtonStyle = AppRes.StyleGuide.SecondaryButtonStyle;

						SecondaryButtonCommand = CancelCallCommand;
						SecondaryButtonTitle = CancelCallTitle;
						SecondaryButtonStyle = AppRes.StyleGuide.SecondaryButtonStyle;

						// A missing ConsInfo throws here and goes to HandleException. Date and
						// TimePeriod then keep their previous values, and the rest of the case
						// still runs.
						try
						{
							// These same values are later written to the device calendar by
							// AddToCalendarCommand.
							this.DateStart = state.ConsInfo.Start.LocalDateTime;
                            this.DateEnd = state.ConsInfo.End.LocalDateTime;
							// In an en-US culture this gives the full weekday, a comma, the
							// abbreviated month followed by a literal period, and a two-digit day
							// such as 05. TimePeriod uses the culture's short time, for example
							// 2:00 PM – 2:30 PM, followed by the TimeZone() text of the end time,
							// all upper-cased.
							Date = $"{DateStart:dddd}, {DateStart:MMM. dd}";
							TimePeriod = $"{DateStart:t} – {DateEnd:t} {DateEnd.TimeZone()}".ToUpperInvariant();
						}
						catch (Exception ex)
						{
							ex.HandleException();
						}

						// The flag arrives only through UpdateByParameter. Callers reach it after
						// ConfigureAwait(false), so the toast is posted to the main thread.
						if (state.IsNeedToShowToastMessage)
						{
							InvokeOnMainThread(() =>
							{
								ToastService.ShowMessage("Your consultation call has been scheduled", ToastType.CoachSchedule);
							});
						}

						IsConsultScheduled = true;
                        IsCoachingAvailable = true;
						break;
					}
				// No calls available: the primary button opens the web shop.
				// SessionsAvailableAmmount and IsCoachingUnlimited are not touched, so the summary
				// text may keep earlier values.
				case CoachSchedulerState.ConsultsNotAvailable:
					{
						PrimaryButtonCommand = ShopCallsCommand;
						PrimaryButtonTitle = ShopForCallsTitle;
						PrimaryButtonStyle = ButtonStyle;

                        SecondaryButtonCommand = LearnAboutCoachingCommand;
                        SecondaryButtonTitle = LearnAboutCoachingTitle;
                        SecondaryButtonStyle = AppRes.StyleGuide.SecondaryButtonStyle;

						IsCoachingAvailable = false;
						IsConsultScheduled = false;

                        // Requires a non-null CoachingStatus; only its message is read in this
                        // mode.
                        CoachingStatusMessage = state.CoachingStatus.StatusMessage ?? NoCoachingPurchasedStatusMessage;
						break;
					}
			}

			// One notification covers every binding set above. The cancel and reschedule paths
			// pass CachedCoachingState itself, so the assignment after it leaves the same object
			// in place there.
			this.RaiseAllPropertiesChanged();
			Analytics.TrackView(AnalyticsTitle);
            CachedCoachingState = state;
		}

        /// <summary>
        /// Coaching counts as available only when it is enabled and at least one session is
        /// purchased. The unlimited flag is true when both the available and the purchased counts
        /// are at most one. For example, purchased 1 and available 1 gives true, purchased 0 and
        /// available 0 also gives true, and purchased 3 with available 1 gives false.
        /// </summary>
        private void UpdateViewModelBindingsBasedOnCoachingStatus(ICoachingStatus status)
        {
            IsCoachingAvailable = status.CoachingEnabled && status.SessionsPurchased >= 1;
            SessionsAvailableAmmount = status.SessionsAvailable;
            IsCoachingUnlimited = ((SessionsAvailableAmmount <= 1) && (status.SessionsPurchased <= 1));
            CoachingStatusMessage = (status.StatusMessage ?? NoCoachingPurchasedStatusMessage);
            IsConsultScheduled = false;
        }


		/// <summary>
		/// Worked cases: 4 available gives "4 Calls". One available with the unlimited flag set
		/// gives "Unlimited Calls". One available out of 3 purchased gives an empty string.
		/// </summary>
		public string SessionsAvailableSummaryMessage
        {
            get
            {
                if (SessionsAvailableAmmount > 1)
                {
                    return $"{SessionsAvailableAmmount} Calls";
                }
                else if (IsCoachingUnlimited)
                {
                    return "Unlimited Calls";
                }
                return string.Empty;
            }
        }

        #region AddToCalendarCommand

        private ICommand _addToCalendarCommand;
        /// <summary>
        /// Uses the DateStart and DateEnd set by the last ConsultScheduled render. If no booking
        /// was ever shown, they are still default DateTime values. The title and location are fixed
        /// text.
        /// </summary>
        public ICommand AddToCalendarCommand
        {
            get
            {
                return _addToCalendarCommand ?? 
                       (_addToCalendarCommand = new AlbevanCommand(() =>
                       {
                           var calendarEvent = new CalendarEvent
                           {
                               Title = "Brightpath Health Coaching Appointment",
                               Location = "Coach to call you",
                               StartDate = this.DateStart, 
                               EndDate = this.DateEnd
                           };
                           _calendarService.AddEventToCalendar(calendarEvent);
                       }));
            }
        }
        #endregion

        #region ScheduleConsultationCommand

        private ICommand _scheduleConsultationCommand;
        /// <summary>
        /// Needs a connection, then awaits the scheduler screen's result. A null result means the
        /// scheduler returned nothing, and this screen stays unchanged. Otherwise the result is
        /// applied through UpdateByParameter.
        /// </summary>
        public ICommand ScheduleConsultationCommand
        {
            get
            {
                return _scheduleConsultationCommand ?? 
                (_scheduleConsultationCommand = new AlbevanAsyncCommand(async () =>
                {
                    // ConfigureAwait(false) lets the rest of this command run off the UI thread,
                    // which is why the scheduled-call toast in UpdateViewModelState is marshalled
                    // to the main thread.
                    var connection = await this.CheckConnection().ConfigureAwait(false);
                    if (connection == NetworkStatus.Success)
                    {
                        AnalyticsEx.TrackAction("Button: Schedule a consultation", AnalyticsTitle);
                        var scheduleResponse = await ((IResultNavigation)NavigationService).Navigate<ScheduleOverviewViewModel, ScheduleOverviewViewModel.ScheduleOverviewParameter, CoachingNavigationObj>(new ScheduleOverviewViewModel.ScheduleOverviewParameter());
                        if (scheduleResponse != null)
                        {
                            UpdateByParameter(scheduleResponse);
                        }
                    }
                    else
                    {
                        await AlertDialogService.ShowAlert(Dialogs.AlertDialogType.InternetFailure);
                    }
                }));
            }
        }
        #endregion

        #region RescheduleConsultationCommand

        private ICommand _reScheduleConsultationCommand;
        /// <summary>
        /// After confirmation, removes the current booking and opens the scheduler in rescheduling
        /// mode. It needs CachedCoachingState with a ConsInfo, which the ConsultScheduled layout
        /// that shows this button implies. It does no connection check of its own; a failed removal
        /// goes to the standard failure handling.
        /// </summary>
        public ICommand RescheduleConsultationCommand
        {
            get
            {
                return _reScheduleConsultationCommand ??
                    (_reScheduleConsultationCommand = new AlbevanAsyncCommand(async () =>
                    {
                        AnalyticsEx.TrackAction("Button: Reschedule Call", AnalyticsTitle);

                        var confirmationState = await new AlertConfirmation
                        {
                            Message = "Are you sure you want to reschedule your call?",
                            OkButton = RescheduleCallTitle,
                            CancelButton = "Keep Existing"
                        }.Show();

                        if (confirmationState)
                        {
                            // The loader stays up through the removal and the whole scheduler
                            // visit, and is cleared after every branch of the switch.
                            ShowBlockingLoader = true;
                            // The existing booking is removed before the scheduler opens; if the
                            // member then backs out with no result, the call stays removed and
                            // this screen switches to the no-consults state.
                            var removingResponse = await _coachSchedulerDataManager.RemoveBookingAsync(CachedCoachingState.ConsInfo.Id);
                            switch (removingResponse.Status)
                            {
                                case NetworkStatus.Success:
                                    var scheduleResponse = await ((IResultNavigation)NavigationService).Navigate<ScheduleOverviewViewModel, ScheduleOverviewViewModel.ScheduleOverviewParameter, CoachingNavigationObj>(new ScheduleOverviewViewModel.ScheduleOverviewParameter { IsRescheduling = true });
                                    if (scheduleResponse != null)
                                    {
                                        UpdateByParameter(scheduleResponse);
                                    }
                                    else
                                    {
                                        // Changes the cached state in place and keeps its
                                        // CoachingStatus, so the no-consults layout shows the
                                        // existing counts and message.
                                        CachedCoachingState.Mode = CoachSchedulerState.NoConsults;
                                        UpdateViewModelState(CachedCoachingState);
                                    }
                                    break;
                                default:
                                    // The removal failed, so the scheduled layout and cached
                                    // booking stay as they were.
                                    await this.DefaultHandlingOnFailedResponse(removingResponse.Status);
                                    break;
                            }
                            ShowBlockingLoader = false;
                        }
                    }));
            }
        }
        #endregion

        #region CancelCallCommand

        private ICommand _cancelCallCommand;
        /// <summary>
        /// After confirmation, removes the booking. On success it switches the cached state to
        /// NoConsults in place and confirms with a toast on the main thread. On failure nothing on
        /// screen changes apart from the standard failure handling.
        /// </summary>
        public ICommand CancelCallCommand
        {
            get
            {
                return _cancelCallCommand ??
                    (_cancelCallCommand = new AlbevanAsyncCommand(async () =>
                    {
                        AnalyticsEx.TrackAction("Button: Cancel Call", AnalyticsTitle);
                        var confirmationState = await new AlertConfirmation
                        {
                            Message = "Are you sure you want to cancel your call?",
                            OkButton = CancelCallTitle,
                            CancelButton = "Keep Existing"
                        }.Show();

                        if (confirmationState)
                        {
                            ShowBlockingLoader = true;
                            var removingResponse = await _coachSchedulerDataManager.RemoveBookingAsync(CachedCoachingState.ConsInfo.Id);

                            switch (removingResponse.Status)
                            {
                                case NetworkStatus.Success:
                                    CachedCoachingState.Mode = CoachSchedulerState.NoConsults;
                                    UpdateViewModelState(CachedCoachingState);
                                    InvokeOnMainThread(() =>
                                    {
                                        ToastService.ShowMessage("Your consultation call has been cancelled", ToastType.CoachSchedule);
                                    });
                                    break;
                                default:
                                    await this.DefaultHandlingOnFailedResponse(removingResponse.Status);
                                    break;
                            }
                            ShowBlockingLoader = false;
                        }
                    }));
            }
        }
        #endregion

        #region LearnAboutCoachingCommand

        private ICommand _learnAboutCoachingCommand;
        /// <summary>
        /// Navigation is not awaited. Saving the CoachingOverviewWasShown activity for the current
        /// member records the flag that ProcessFirstRun checks, which stops the overview from
        /// opening automatically again.
        /// </summary>
        public ICommand LearnAboutCoachingCommand
        {
            get
            {
                return _learnAboutCoachingCommand ?? 
                    (_learnAboutCoachingCommand = new AlbevanCommand(() =>
                    {
                        AnalyticsEx.TrackAction("Button: Learn More About Coaching", AnalyticsTitle);
                        NavigationService.Navigate<CoachingOverviewViewModel>();
                        _membershipService.SaveMemberActivityState(MemberActivityState.CoachingOverviewWasShown, MembershipService.CurrentMember.PartyId);
                    }));
            }
        }
        #endregion

        #region AskCoachCommand

        private ICommand _askCoachCommand;
        /// <summary>
        /// Silently does nothing when coaching is unavailable. Otherwise it checks the connection
        /// before opening ScheduleCoachViewModel.
        /// </summary>
        public ICommand AskCoachCommand
        {
            get
            {
                return _askCoachCommand ??
                (_askCoachCommand = new AlbevanAsyncCommand(async () =>
                {
                    if (IsCoachingAvailable)
                    {
                        var connection = await this.CheckConnection().ConfigureAwait(false);
                        if (connection == NetworkStatus.Success)
                        {
                            AnalyticsEx.TrackAction("Button: Ask A Coach", AnalyticsTitle);
                            await NavigationService.Navigate<ScheduleCoachViewModel>();
                        }
                        else
                        {
                            await AlertDialogService.ShowAlert(Dialogs.AlertDialogType.InternetFailure);
                        }
                    }
                }));
            }
        }
        #endregion

        #region ShopCallsCommand

        /// <summary>
        /// Read and cleared by ScreenAppeared.
        /// </summary>
        private bool _shouldForceUpdateCoachingOnReturn;
        private ICommand _shopCallsCommand;
        public ICommand ShopCallsCommand
        {
            get
            {
                return _shopCallsCommand ?? 
                    (_shopCallsCommand = new AlbevanAsyncCommand(async () =>
                    {
                        var connection = await this.CheckConnection().ConfigureAwait(false);
                        if (connection == NetworkStatus.Success)
                        {
                            AnalyticsEx.TrackAction("Button: Shop for Calls", AnalyticsTitle);
                            _webOpener.OpenWebPage(WebAppResolverType.ShopCallsStore, false);
                            // Set only after the store page was opened, so a failed connection
                            // check never triggers the reload on return.
                            _shouldForceUpdateCoachingOnReturn = true;
                        }
                        else
                        {
                            await AlertDialogService.ShowAlert(Dialogs.AlertDialogType.InternetFailure);
                        }
                    }));
            }
        }
        #endregion

        /// <summary>
        /// Runs after the first successful load. While the member's ActivityStates flags lack
        /// CoachingOverviewWasShown, it runs the learn command, which opens the overview and
        /// records the flag.
        /// </summary>
        public void ProcessFirstRun()
        {
            if (!MembershipService.CurrentMember.LocalState.ActivityStates.HasFlag(MemberActivityState.CoachingOverviewWasShown))
            {
                LearnAboutCoachingCommand.Execute(null);
            }
        }

        /// <summary>
        /// Rebuilds a state from the scheduler result. Status comes from the JSON when present,
        /// deserialized as DBCoachingStatus. Otherwise the cached state object is reused. If
        /// neither source is there, CoachingStatus stays null, and the NoConsults, ConsultComplete
        /// and ConsultsNotAvailable modes all read it.
        /// </summary>
        public void UpdateByParameter(CoachingNavigationObj parameters)
        {
            var result = new CoachingState();

            if (!parameters.SerializedCoachingStatus.IsEmpty())
            {
                var coachingStatus = JsonConvert.DeserializeObject<DBCoachingStatus>(parameters.SerializedCoachingStatus);
                result.CoachingStatus = coachingStatus;
            }
            else if (CachedCoachingState?.CoachingStatus != null)
            {
                // Aliases the cache rather than copying it, so the ConsInfo, Mode and toast flag
                // set below are written straight into CachedCoachingState.
                result = CachedCoachingState;
            }


            // An empty booking string leaves ConsInfo as it is: null for a fresh state, or the
            // cached booking when the cache was reused.
            if (!parameters.SerializedConsInfo.IsEmpty())
            {
                var consInfo = JsonConvert.DeserializeObject<ReservationRegistrationResponse>(parameters.SerializedConsInfo);
				result.ConsInfo = consInfo;
            }

			// Mode and the toast flag are always taken from the result, whichever source supplied
			// the status.
			result.Mode = parameters.Mode;
			result.IsNeedToShowToastMessage = parameters.IsNeedToShowToastMessage;
			UpdateViewModelState(result);
        }

        public XColor BorderColor => AppRes.ColorGuide.Gray11;
    }
}
