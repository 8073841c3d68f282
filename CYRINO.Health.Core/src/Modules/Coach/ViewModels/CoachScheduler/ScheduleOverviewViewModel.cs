/*
 * Drives the coaching scheduler calendar. It loads available consultation days through
 * SchedulerOverviewModel, turns each day into a page of bookable slot view models, and keeps the
 * pager index and the selected date in step. A refresh runs each time the screen appears, unless
 * the "appointments unavailable" dialog is still open, and any non-success or empty load closes
 * the screen. Tapping a slot books it for the current member through one shared command; a
 * successful booking opens the contact info screen with the reservation serialized as JSON, and
 * that screen's result is passed back when this one closes. Two keyed cancellation tokens let page
 * changes and back navigation drop a pending load or booking.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler
{
    public class ScheduleOverviewViewModel : AlbevanViewModelResult<ScheduleOverviewViewModel.ScheduleOverviewParameter, CoachingViewModel.CoachingNavigationObj>
    {
        readonly ICoachCommunicationService _coachCommunicationService;

        /// <summary>
        /// Keys for TokensController. The booking key is cancelled on every page or date change and
        /// on back; the load key is cancelled only on back.
        /// </summary>
        string _tokenTimeSlotSelected = "TimeSlotSelected";
        string _tokenUpdateModel = "UpdateModel";

        bool _isRefreshing;
        DateTime _selectedDate;
        List<SchedulerTimeSlotsOverviewViewModel> _schedules;
        int _currentPage;
        AlbevanAsyncCommand<ISchedulerTimeSlotItem> _timeSlotSelectedCommand;
        /// <summary>
        /// A single placeholder page dated now with no slots, so the pager and the IsRefreshing
        /// loop have something to bind to before the first load completes.
        /// </summary>
        protected readonly List<SchedulerTimeSlotsOverviewViewModel> EmptyBindingData = new List<SchedulerTimeSlotsOverviewViewModel> { new SchedulerTimeSlotsOverviewViewModel(new SchedulerTimeSlotsOverviewModel(DateTime.Now, new List<SchedulerTimeSlotModel>())) };

        /// <summary>
        /// BubbleViewModel gets the same communication service this class uses for call and email,
        /// and is later appended to every page's slot list.
        /// </summary>
        public ScheduleOverviewViewModel(ICoachCommunicationService coachCommunicationService, ICoachSchedulerDataManager coachSchedulerDataManager)
        {
            _coachCommunicationService = coachCommunicationService;

            _schedules = EmptyBindingData;
            BubbleViewModel = new SchedulerBubbleHintViewModel(coachCommunicationService);
            SchedulerOverviewModel = new SchedulerOverviewModel(coachSchedulerDataManager);

            AnalyticsTitle = "Coaching: Scheduler - Calendar";
        }

        public override Task Initialize()
        {
            // The parameter is only read here; OnBackPressed later uses IsRescheduling to decide
            // what result goes back to the caller.
            IsRescheduling = Parameter.IsRescheduling;
            return base.Initialize();
        }

        public override void ScreenAppearing()
        {
            // While the unavailable dialog from UpdateViewModel is pending, a reappearing screen
            // (for example after returning from a call or email) must not start a second load and
            // a second dialog.
            if (_dialogTask != null && !_dialogTask.IsCompleted)
                return;

            TaskHelper.RunNotAwaited(RefreshSchedule());
        }

        /// <summary>
        /// Set only while the empty-schedule dialog is shown and cleared in UpdateViewModel's
        /// finally block, so ScreenAppearing can tell whether that dialog is still open.
        /// </summary>
        Task<bool?> _dialogTask;
        List<DateTime> _availableDates = new List<DateTime>();

        /// <summary>
        /// Brackets the load with IsRefreshing, which disables slot booking through CanExecute and
        /// is pushed down to each page.
        /// </summary>
        async Task RefreshSchedule()
        {
            IsRefreshing = true;
            await UpdateViewModel();
            IsRefreshing = false;
        }

        public bool IsRescheduling { get; private set; }

        public SchedulerBubbleHintViewModel BubbleViewModel { get; }

        public SchedulerOverviewModel SchedulerOverviewModel { get; }

        public SchedulerTimeSlotItemViewModel SelectedSlot { get; private set; }

        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                RaisePropertyChanged(nameof(CurrentPage));
            }
        }

        public List<SchedulerTimeSlotsOverviewViewModel> Schedules
        {
            get { return _schedules; }
            set => SetProperty(ref _schedules, value);
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            // The flag is copied to every current page, so pages built earlier also show the
            // refresh state; pages built later get it in GetSchedulerOverviews.
            set
            {
                SetProperty(ref _isRefreshing, value);
                foreach (SchedulerTimeSlotsOverviewViewModel schedule in Schedules)
                    schedule.IsRefreshing = IsRefreshing;
            }
        }

        protected Func<bool> CanExecuteCommand
        {
            get
            {
                return () => !IsRefreshing;
            }
        }

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                RaisePropertyChanged(nameof(SelectedDate));
            }
        }

        public List<DateTime> AvailableDates
        {
            get { return _availableDates; }
            set
            {
                // MinDate and MaxDate are read from SchedulerOverviewModel, so bindings are told
                // to re-read them each time a new date list is assigned.
                SetProperty(ref _availableDates, value);
                RaisePropertyChanged(() => MinDate);
                RaisePropertyChanged(() => MaxDate);
            }
        }

        public DateTime MinDate => SchedulerOverviewModel.MinDate;

        public DateTime MaxDate => SchedulerOverviewModel.MaxDate;

        /// <summary>
        /// A new command is created on every read; each page stores the instance that was current
        /// when it was built.
        /// </summary>
        public IMvxCommand ReloadCommand => new AlbevanAsyncCommand(RefreshSchedule);

        async Task UpdateViewModel()
        {
            // The token itself is not passed to the request; cancellation from OnBackPressed is
            // only noticed once the response arrives, and a late response is then dropped without
            // touching bindings or showing dialogs.
            System.Threading.CancellationToken token = TokensController.GetCToken(_tokenUpdateModel);
            var response = await SchedulerOverviewModel.GetAvailableCoachConsultationsAsync(default(System.Threading.CancellationToken));

            if (token.IsCancellationRequested)
                return;

            try
            {
                switch (response.Status)
                {
                    case Health.Core.Enums.NetworkStatus.Success:
                        List<SchedulerTimeSlotsOverviewModel> overviews = response.Result;
                        if (overviews.Count > 0)
                        {
                            // Dates and pages are replaced together from the same response;
                            // SelectedDate gets the current value as a hint when a first available
                            // date is chosen.
                            AvailableDates = SchedulerOverviewModel.GetAvailableDates(overviews);
                            Schedules = GetSchedulerOverviews(overviews);
                            SelectedDate = SchedulerOverviewModel.GetFirstAvailableDate(overviews, SelectedDate);
                        }
                        else
                        {
                            // No open slots at all: offer call, email or dismiss. The screen
                            // closes afterwards whichever choice is made.
                            _dialogTask = AlertDialogService.ShowThreeChoicesDialog(
                                "Appointments Unavailable",
                                "All online schedule appointments are currently filled. Contact us to get scheduled.",
                                positiveButtonName: "Call Us",
                                negativeButtonName: "Email Us",
                                neutralButtonName: "OK");
                            bool? result = await _dialogTask;
                            // True starts a call and false sends an email; a null result does
                            // neither.
                            if (result.HasValue)
                            {
                                if (!result.Value)
                                    await _coachCommunicationService.SendCoachEmailAsync();
                                else if (result.Value)
                                    await _coachCommunicationService.MakeCoachCallAsync();
                            }
                            await NavigationService.Close(this);
                        }
                        break;
                    case NetworkStatus.SerializationError:
                        {
                            // A response that could not be parsed is reported as services
                            // unavailable and logged before the screen closes.
                            AlertOk alert = AlertDialogFactory.GetAlert(AlertDialogType.ServicesUnavailable);
                            this.LogServerCallIssueAlert(response.Status, alert.Message);
                            await alert.Show();
                            await NavigationService.Close(this);
                            break;
                        }
                    default:
                        await this.DefaultHandlingOnFailedResponse(response.Status);
                        await NavigationService.Close(this);
                        break;
                }
            }
            finally
            {
                // Runs on every exit path, including exceptions and the cancelled-dialog case, so
                // ScreenAppearing is never blocked permanently.
                _dialogTask = null;
            }
        }

        List<SchedulerTimeSlotsOverviewViewModel> GetSchedulerOverviews(List<SchedulerTimeSlotsOverviewModel> overviews)
        {
            var result = new List<SchedulerTimeSlotsOverviewViewModel>();
            foreach (SchedulerTimeSlotsOverviewModel overview in overviews)
            {
                // Each page's list holds one item view model per slot followed by the shared
                // BubbleViewModel, which the collection initializer appends last. Example: a day
                // with 3 slots gives a list of 4 items.
                var timeSlots = new List<ISchedulerTimeSlotItem>(overview.TimeSlots.Select(timeSlot =>
                {
                    return new SchedulerTimeSlotItemViewModel(timeSlot);
                }))
                {
                    BubbleViewModel
                };

                // All pages share one TimeSlotSelectedCommand, so its CanExecute checks the page
                // at CurrentPage and not the page a tap came from.
                SchedulerTimeSlotsOverviewViewModel item = new SchedulerTimeSlotsOverviewViewModel(overview)
                {
                    TimeSlots = timeSlots,
                    TimeSlotClickCommand = TimeSlotSelectedCommand,
                    ReloadCommand = ReloadCommand,
                    IsRefreshing = IsRefreshing
                };
                result.Add(item);
            }
            return result;
        }

        public ICommand TimeSlotSelectedCommand
        {
            get
            {
                // Created on first read and reused afterwards. The bubble item is not a
                // SchedulerTimeSlotItemViewModel, so the cast gives null and the tap is ignored.
                return _timeSlotSelectedCommand = _timeSlotSelectedCommand ?? new AlbevanAsyncCommand<ISchedulerTimeSlotItem>(async (ISchedulerTimeSlotItem item) =>
                {
                    SelectedSlot = item as SchedulerTimeSlotItemViewModel;

                    if (SelectedSlot == null)
                        return;

                    // The token is cancelled by CancelSelectedSlot when the user changes page or
                    // date or goes back; a cancelled booking then returns before any navigation or
                    // message.
                    System.Threading.CancellationToken token = TokensController.GetCToken(_tokenTimeSlotSelected);
                    var response = await SelectedSlot.BookTimeSlotAsync(token, MembershipService.CurrentMember.MembershipId);

                    if (token.IsCancellationRequested)
                        return;

                    switch (response.Status)
                    {
                        case Health.Core.Enums.NetworkStatus.Success:
                            // On Success the reservation is handed to ContactInfoViewModel as
                            // JSON, and this screen waits for that screen's result.
                            BookingInfo bookingInfo = response.Result;
                            switch (bookingInfo.State)
                            {
                                case BookingState.Success:
                                CoachingViewModel.CoachingNavigationObj result = await NavigationService.Navigate<ContactInfoViewModel, ContactInfoViewModel.ContactInfoParameter, CoachingViewModel.CoachingNavigationObj>(
                                        new ContactInfoViewModel.ContactInfoParameter
                                        {
                                            SerializedBookingInfo = JsonConvert.SerializeObject(bookingInfo.Reservation)
                                        });
                                    // A null result leaves this screen open so the user can pick
                                    // another slot; otherwise the result is passed up to this
                                    // screen's caller.
                                    if (result != null)
                                    {
                                        InvokeOnMainThread(async () => await NavigationService.Close(this, result));
                                    }
                                    break;
                                // Other BookingState values fall through with no feedback.
                                case BookingState.Failed:
                                    await HandleBadRequestResponse(bookingInfo);
                                    break;
                            }
                            break;
                        default:
                            await this.DefaultHandlingOnFailedResponse(response.Status);
                            break;
                    }
                }, CanExecute, true);
            }
        }

        /// <summary>
        /// Booking is allowed only for real slot items when no refresh is running, CurrentPage is a
        /// valid index, and no slot on the current page is loading. This limits each page to one
        /// booking at a time. Example: CurrentPage is -1 after DateSelected finds no page, so every
        /// tap is refused.
        /// </summary>
        bool CanExecute(ISchedulerTimeSlotItem schedulerTimeSlotItem)
        {
            if (schedulerTimeSlotItem is SchedulerTimeSlotItemViewModel item)
            {
                if (!item.IsSlotLoading && !IsRefreshing && CurrentPage >= 0 && CurrentPage < Schedules.Count)
                    return !Schedules[CurrentPage].TimeSlots.OfType<SchedulerTimeSlotItemViewModel>().Any(s => s.IsSlotLoading);
            }
            return false;
        }

        async Task HandleBadRequestResponse(BookingInfo bookingInfo)
        {
            // The type pattern matches only when the nullable error has a value; a Failed state
            // with no error is only logged.
            if (bookingInfo.BadRequestValidationError is BadRequestValidationError badRequestValidationError)
            {
                switch (badRequestValidationError)
                {
                    case BadRequestValidationError.RegistrationNotFound:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.RegistrationNotFound);
                        break;

                    case BadRequestValidationError.EventNotFound:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.EventNotFound);
                        break;

                    case BadRequestValidationError.NotAuthenticated:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.NotAuthenticated);
                        break;

                    case BadRequestValidationError.OutOfMembershipLevel:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.OutOfMembershipLevel);
                        break;

                    case BadRequestValidationError.TooSoon:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.TooSoon);
                        break;

                    case BadRequestValidationError.TooLate:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.TooLate);
                        break;

                    case BadRequestValidationError.NotRegistrable:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.NotRegistrable);
                        break;

                    case BadRequestValidationError.MemberError:
                        ToastService.ShowMessage(Resources.CoachSchedulerRegistrationErrors.MemberError);
                        break;

                    // The slot is already taken or full, so after the dialog the whole schedule is
                    // reloaded in the same way as RefreshSchedule.
                    case BadRequestValidationError.RosterLimit:
                    case BadRequestValidationError.AlreadyRegistered:
                        Analytics.TrackView("Coaching: Scheduler - Calendar Error Pop Up");
                        await AlertDialogService.ShowOkDialog(Resources.SchedulerBusyTimeSlotDialog.Title, Resources.SchedulerBusyTimeSlotDialog.Message, Resources.SchedulerBusyTimeSlotDialog.PositiveText);
                        AnalyticsEx.TrackAction("Button: Select New Date and Time", "Coaching: Scheduler - Calendar Error Pop Up");
                        // reload
                        IsRefreshing = true;
                        await UpdateViewModel();
                        IsRefreshing = false;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                Logger.Error($"Empty BadRequest message in {nameof(HandleBadRequestResponse)} from {nameof(bookingInfo)}");
            }
        }

        public IMvxCommand PageSelected
        {
            get
            {
                return new AlbevanCommand<int>((int position) =>
                {
                    // Keeps the date picker in step with a swipe; position is used directly as an
                    // index into Schedules.
                    SelectedDate = Schedules[position].CurrentDate.Date;
                    CancelSelectedSlot();
                });
            }
        }

        public IMvxCommand DateSelected
        {
            get
            {
                return new AlbevanCommand<DateTime>((DateTime date) =>
                {
                    // Keeps the pager in step with the picker by comparing date parts only;
                    // FindIndex gives -1 when no page has that date.
                    CurrentPage = Schedules.FindIndex((model) => model.CurrentDate.Date == date.Date);
                    CancelSelectedSlot();
                });
            }
        }

        /// <summary>
        /// Both tokens are cancelled first so a load or booking that is still running is discarded.
        /// When rescheduling, the caller is told that no consult was booked; otherwise the screen
        /// closes with no result.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            TokensController.CancelCToken(_tokenUpdateModel);
            CancelSelectedSlot();
            if (IsRescheduling)
            {
                var noConsults = new CoachingViewModel.CoachingNavigationObj { Mode = CoachSchedulerState.NoConsults };
                return NavigationService.Close(this, noConsults);
            }
            return NavigationService.Close(this);
        }

        /// <summary>
        /// Cancels the pending booking token and then re-enables the slot that was being booked.
        /// </summary>
        void CancelSelectedSlot()
        {
            TokensController.CancelCToken(_tokenTimeSlotSelected);
            ResetSelectedSlot();
        }
        void ResetSelectedSlot()
        {
            // Clearing IsSlotLoading here matters because CanExecute blocks every slot on a page
            // while any one of them is loading.
            if (SelectedSlot != null)
            {
                SelectedSlot.IsSlotLoading = false;
                SelectedSlot = null;
            }
        }

        /// <summary>
        /// Navigation parameter; IsRescheduling is copied onto the view model in Initialize.
        /// </summary>
        public class ScheduleOverviewParameter : AlbevanViewModelParameter
        {
            public bool IsRescheduling { get; set; }
        }
    }
}
