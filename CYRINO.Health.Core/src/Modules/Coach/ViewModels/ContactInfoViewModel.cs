/*
 * Collects and confirms a phone number to finish booking a coaching consultation. The booking
 * arrives as JSON in the navigation parameter and is turned into BookingInfo and display strings,
 * either in Initialize or, after state restoration, in ReloadFromBundle. Submit runs three service
 * calls in order: update the member's coaching info, update the phone, then accept the
 * consultation. It stops at the first unsuccessful response and sends that response's status to
 * HandleNetworkResponse. A Success booking closes the screen with a ConsultScheduled result, and a
 * Failed one goes to HandleBadRequestResponse. Back navigation and some validation errors remove
 * the pending booking and close with a null result.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.Resources;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels
{
    /// <summary>
    /// On Close, the caller gets a CoachingNavigationObj that describes the new coaching mode, or
    /// null when the booking is abandoned.
    /// </summary>
    public class ContactInfoViewModel : AlbevanViewModelResult<ContactInfoViewModel.ContactInfoParameter, CoachingViewModel.CoachingNavigationObj>
    {
        #region Constructors

        private readonly IMembershipService _membershipService;

        public ContactInfoViewModel(ICoachSchedulerDataManager coachSchedulerDataManager, IMembershipService membershipService)
        {
            _membershipService = membershipService;
            DisplayTitle = "Contact Info";
            // The model wraps the scheduler data manager and performs the phone update, the
            // acceptance and the removal of the pending booking used below.
            Model = new ContactInfoModel(coachSchedulerDataManager);
            AnalyticsTitle = "Coaching: Scheduler - Contact Info";
        }

        #endregion

        public override Task Initialize()
        {
            // The booking is parsed only when the parameter holds text; otherwise BookingInfo, the
            // dates and the display strings keep their defaults. In en-US culture, a Tuesday,
            // March 5 start gives DateSchedule "Tuesday, Mar. 05". TimeSchedule joins the two
            // short times and the TimeZone() text, then uppercases the whole string.
            if (!Parameter.SerializedBookingInfo.IsEmpty())
            {
                BookingInfo = JsonConvert.DeserializeObject<ReservationRegistrationResponse>(Parameter.SerializedBookingInfo);
                DateStart = BookingInfo.Start.LocalDateTime;
                DateEnd = BookingInfo.End.LocalDateTime;
                DateSchedule = DateStart.ToString("dddd, MMM. dd");
                TimeSchedule =
                    $"{DateStart:t} – {DateEnd:t} {DateStart.TimeZone()}".ToUpperInvariant();
            }

            return base.Initialize();
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            // Writes the current booking back into Parameter before the base save runs. The
            // formatted date and time strings are stored separately in the bundle, so they need
            // not be rebuilt.
            Parameter.SerializedBookingInfo = JsonConvert.SerializeObject(BookingInfo);
            base.SaveStateToBundle(bundle);
            bundle.Data[nameof(DateSchedule)] = DateSchedule;
            bundle.Data[nameof(TimeSchedule)] = TimeSchedule;
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // A key that is missing from the bundle leaves the matching property at its current
            // value.
            if (state.Data.TryGetValue(nameof(DateSchedule), out var dateSchedule))
            {
                DateSchedule = dateSchedule;
            }

            if (state.Data.TryGetValue(nameof(TimeSchedule), out var timeSchedule))
            {
                TimeSchedule = timeSchedule;
            }

            // Reads Parameter only after the base restore has run. This rebuilds BookingInfo and
            // the raw dates, while the display strings come from the bundle above.
            BookingInfo = JsonConvert.DeserializeObject<ReservationRegistrationResponse>(Parameter.SerializedBookingInfo);
            DateStart = BookingInfo.Start.LocalDateTime;
            DateEnd = BookingInfo.End.LocalDateTime;
        }

        public string HeaderText { get; } = "What number can we\nreach you at?";
        public string PhonePlaceholder { get; } = "Enter phone number";
        public string PhoneConfirmPlaceholder { get; } = "Confirm phone number";
        public string ButtonText { get; } = "Submit";
        public string ErrorMessage { get; } = "The phone numbers don’t match. Please try again.";
        public ContactInfoModel Model { get; }
        public ReservationRegistrationResponse BookingInfo { get; private set; }

        private string _phone;
        /// <summary>
        /// Any edit clears the mismatch error and re-raises IsSubmitEnabled, because that property
        /// depends on both phone fields.
        /// </summary>
        public string Phone
        {
            get => _phone;
            set
            {
                _phone = value;
                IsError = false;
                RaisePropertyChanged(() => IsSubmitEnabled);
                RaisePropertyChanged(() => Phone);
            }
        }

        private string _phoneConfirm;

        /// <summary>
        /// Mirrors Phone: editing the confirmation also clears the error and re-evaluates
        /// IsSubmitEnabled.
        /// </summary>
        public string PhoneConfirm
        {
            get => _phoneConfirm;
            set
            {
                _phoneConfirm = value;
                IsError = false;
                RaisePropertyChanged(() => IsSubmitEnabled);
                RaisePropertyChanged(() => PhoneConfirm);
            }
        }

        private bool _isError;

        public bool IsError
        {
            get => _isError;
            set
            {
                _isError = value;
                RaisePropertyChanged(() => IsError);
            }
        }

        /// <summary>
        /// Despite its name, this is the exact digit count IsSubmitEnabled requires, not just an
        /// upper bound.
        /// </summary>
        private const int MaxPhoneLength = 10;

        private string _dateSchedule;

        public string DateSchedule
        {
            get => _dateSchedule;
            set => SetProperty(ref _dateSchedule, value);
        }

        private string _timeSchedule;

        public string TimeSchedule
        {
            get => _timeSchedule;
            set => SetProperty(ref _timeSchedule, value);
        }

        /// <summary>
        /// The date line and the time line are joined with a newline so they show as two lines.
        /// </summary>
        public string ScheduledData => DateSchedule + "\n" + TimeSchedule;
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        public string SerializedBookingInfo { get; set; }

        public class ContactInfoParameter : AlbevanViewModelParameter
        {
            public string SerializedBookingInfo { get; set; }
        }

        private AlbevanAsyncCommand _submitCommand;
        private bool _isSubmitting;

        /// <summary>
        /// SubmitCommand's can-execute check reads this flag, so a second submit is blocked while
        /// one is running.
        /// </summary>
        public bool IsSubmitting
        {
            get => _isSubmitting;
            set => SetProperty(ref _isSubmitting, value);
        }

        /// <summary>
        /// Counts only digits and ignores formatting. For example, "(555) 123-4567" becomes
        /// "5551234567", which has 10 digits, so that field passes. Both fields must have exactly
        /// 10 digits. The two numbers are not compared here; that check happens in SubmitCommand.
        /// </summary>
        public bool IsSubmitEnabled
        {
            get
            {
                var digitsPhone = Regex.Replace(Phone ?? string.Empty, @"\D", "");
                var digitsPhoneConfirm = Regex.Replace(PhoneConfirm ?? string.Empty, @"\D", "");
                return digitsPhone.Length == MaxPhoneLength &&
                       digitsPhoneConfirm.Length == MaxPhoneLength;
            }
        }

        public ICommand SubmitCommand =>
            _submitCommand ?? (_submitCommand = new AlbevanAsyncCommand(
                async () =>
                {
                    AnalyticsEx.TrackAction("Button: Submit Contact Info", AnalyticsTitle);

                    // Compares the raw strings, not the digits. So "555-123-4567" against
                    // "5551234567" counts as a mismatch and shows ErrorMessage, even though Submit
                    // was enabled.
                    if (string.IsNullOrEmpty(Phone) || !Phone.Equals(PhoneConfirm))
                    {
                        AnalyticsEx.TrackAction("Error: Phone numbers don't match", AnalyticsTitle);
                        IsError = true;
                        return;
                    }

                    try
                    {
                        // The finally block resets this flag on every exit path, including the
                        // early returns and exceptions.
                        IsSubmitting = true;

                        // This runs first, and its result is kept because the Success branch
                        // serializes it into the navigation result.
                        var coachingResponse =
                            await _membershipService.UpdateCurrentMemberCoachingInformationAsync();
                        if (!coachingResponse.Success)
                        {
                            await HandleNetworkResponse(coachingResponse.Status);
                            return;
                        }

                        var phoneNumberUpdatedResult =
                            await Model.UpdatePhoneNumberAsync(Regex.Replace(Phone, @"\D", ""));
                        if (!phoneNumberUpdatedResult.Success)
                        {
                            await HandleNetworkResponse(phoneNumberUpdatedResult.Status);
                            return;
                        }

                        var acceptRegistrationResponse =
                            await Model.TryAcceptConsultationAsync(BookingInfo);
                        if (!acceptRegistrationResponse.Success)
                        {
                            await HandleNetworkResponse(acceptRegistrationResponse.Status);
                            return;
                        }

                        //check succeed
                        var registration = acceptRegistrationResponse.Result;

                        // Any state other than Success or Failed matches no case, so nothing
                        // happens and the screen stays open.
                        switch (registration.State)
                        {
                            case BookingState.Success:

                                // If the result is not a DBCoachingStatus, the "as" cast yields
                                // null and the serialized text is "null".
                                var serializedCoachingStatus = JsonConvert.SerializeObject(coachingResponse.Result as DBCoachingStatus);
                                var serializedConsInfo = JsonConvert.SerializeObject(BookingInfo);

                                var mode = CoachSchedulerState.ConsultScheduled;
                                var navResult = new CoachingViewModel.CoachingNavigationObj
                                {
                                    Mode = mode,
                                    IsNeedToShowToastMessage = true,
                                    SerializedCoachingStatus = serializedCoachingStatus,
                                    SerializedConsInfo = serializedConsInfo
                                };

                                // Hands the result to the screen that opened this one;
                                // IsNeedToShowToastMessage asks that screen to show a
                                // confirmation.
                                await NavigationService.Close(this, navResult);
                                break;
                            case BookingState.Failed:

                                //show error
                                await HandleBadRequestResponse(registration.BadRequestValidationError);
                                break;
                        }
                    }
                    finally
                    {
                        IsSubmitting = false;
                    }
                },
                () => !IsSubmitting,
                true));

        /// <summary>
        /// A null error only logs. RegistrationNotFound, RosterLimit and AlreadyRegistered show a
        /// dialog, release the pending booking and close with null. Every other known value shows a
        /// toast and leaves the screen open so the user can retry.
        /// </summary>
        private async Task HandleBadRequestResponse(BadRequestValidationError? validationError)
        {
            if (validationError != null)
            {
                switch (validationError.Value)
                {
                    case BadRequestValidationError.RegistrationNotFound:
                        await AlertDialogService.ShowOkDialog("Time’s Up",
                            "Sorry, the time to schedule that consultation has run out.",
                            "Try Again");
                        // A blocking loader covers the removal request, and the close waits until
                        // the removal finishes.
                        ShowBlockingLoader = true;
                        await Model.RemovePendingBookingAsync(BookingInfo.Id);
                        ShowBlockingLoader = false;
                        await NavigationService.Close(this, null);
                        break;
                    case BadRequestValidationError.EventNotFound:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.EventNotFound);
                        break;
                    case BadRequestValidationError.NotAuthenticated:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.NotAuthenticated);
                        break;
                    case BadRequestValidationError.OutOfMembershipLevel:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.OutOfMembershipLevel);
                        break;
                    case BadRequestValidationError.TooSoon:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.TooSoon);
                        break;
                    case BadRequestValidationError.TooLate:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.TooLate);
                        break;
                    case BadRequestValidationError.NotRegistrable:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.NotRegistrable);
                        break;
                    case BadRequestValidationError.MemberError:
                        ToastService.ShowMessage(CoachSchedulerRegistrationErrors.MemberError);
                        break;
                    case BadRequestValidationError.RosterLimit:
                    // Both cases mean the slot can no longer be taken, so they share the busy-slot
                    // dialog and the same release-and-close steps.
                    case BadRequestValidationError.AlreadyRegistered:
                        //late for the train, close current
                        await AlertDialogService.ShowOkDialog(SchedulerBusyTimeSlotDialog.Title,
                            SchedulerBusyTimeSlotDialog.Message, SchedulerBusyTimeSlotDialog.PositiveText);
                        ShowBlockingLoader = true;
                        await Model.RemovePendingBookingAsync(BookingInfo.Id);
                        ShowBlockingLoader = false;
                        await NavigationService.Close(this, null);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Logger.Error(string.Format("Empty BadRequest message in {0} from {1}", nameof(HandleBadRequestResponse), nameof(BookingInfo)), LogLevel.Error, "");
            }
        }

        /// <summary>
        /// An unreachable network logs the alert message and then shows the internet-failure alert.
        /// Every other status goes to the shared default failure handling.
        /// </summary>
        private async Task HandleNetworkResponse(NetworkStatus networkStatus)
        {
            switch (networkStatus)
            {
                case NetworkStatus.NotReachable:
                    var alert = AlertDialogFactory.GetAlert(AlertDialogType.InternetFailure);
                    this.LogServerCallIssueAlert(networkStatus, alert.Message);
                    await alert.Show();
                    break;
                default:
                    await this.DefaultHandlingOnFailedResponse(networkStatus);
                    break;
            }
        }

        /// <summary>
        /// Returns true on both paths, marking back as handled here. While a submit is running,
        /// back does nothing, so the booking is not removed in the middle of a request. Otherwise
        /// the pending booking is removed behind a loader before closing with a null result.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            if (IsSubmitting)
            {
                return true;
            }
            ShowBlockingLoader = true;
            await Model.RemovePendingBookingAsync(BookingInfo.Id);
            ShowBlockingLoader = false;
            await NavigationService.Close(this, null);
            return true;
        }

        public string ErrorImage { get; } = "icon_input_error";

        #region Styles

        /// <summary>
        /// These styles are virtual and expression-bodied, so a subclass can override them, and
        /// each read builds a new XStyle.
        /// </summary>
        public virtual XStyle HeaderStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LineHeight = 26,
            LetterSpacing = 0.25f
        };

        public virtual XStyle DateTimeStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LineHeight = 10,
            LetterSpacing = 0.25f
        };

        /// <summary>
        /// Gives the button distinct colors for the normal, disabled, pressed and focused states;
        /// the disabled look applies while IsSubmitEnabled is false.
        /// </summary>
        public virtual XStyle SubmitButtonStyle => new XStyle()
        {
            Background = AppRes.ColorGuide.Green,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Focused = AppRes.ColorGuide.GreenDark,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Text_Focused = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 16,
            LetterSpacing = 0.6f,
            BorderRadius = 3
        };

        public virtual XStyle ErrorMessageStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.BrandDanger,
            Text_Pressed = AppRes.ColorGuide.BrandDanger,
            Text_Disabled = AppRes.ColorGuide.BrandDanger,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = 0.2f
        };

        public XColor BorderColor => AppRes.ColorGuide.Gray11;

        #endregion
    }
}
