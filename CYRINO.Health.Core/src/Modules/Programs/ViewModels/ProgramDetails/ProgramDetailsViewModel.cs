/*
 * Builds the program details screen: each time it appears, it loads the user's status for the
 * program named in the navigation parameter and copies the program's name, duration, status, tags,
 * description and media into bound properties. Computed properties such as ButtonText,
 * ButtonVisible, HintVisible, StartVideoButtonVisible and SubheaderDurationCost have no
 * notification of their own, so the setters they depend on raise them. The start command prepares
 * the program if needed, starts it, and then replaces this screen with an overview or recap
 * screen. It reads ProgramsManager and StatusInfo, so ScreenAppearing must run before any command
 * does. The remaining methods send video analytics and keep the playing flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Health.Core.ViewModels.Extensions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails
{
    /// <summary>
    /// Tags this screen with the Programs tab type for the bottom navigation bar.
    /// </summary>
    [BottomNavigation(TabBarType.Programs)]
    public class ProgramDetailsViewModel : AlbevanViewModel<ProgramsNavigationParameter>, IVideoTracking
    {
        public XColor ScreenBackgroundColor { get; } = AppRes.ColorGuide.White;
        public XColor PriceTextColor { get; } = AppRes.ColorGuide.Green;
        public XColor TabBackgroundColor { get; } = AppRes.ColorGuide.FocusTagBg;
        /// <summary>
        /// EnrollButtonTitle and PurchaseProgramTitle are the two labels for a priced program,
        /// chosen by platform in ButtonText. EnrollNotificationText is the body of the dialog that
        /// EnrollHintCommand shows.
        /// </summary>
        public string EnrollButtonTitle { get; } = "Request Enrollment";
        public string PurchaseProgramTitle { get; } = "Purchase Program";
        public string HintButtonTitle { get; } = "How do I get this program?";
        public string EnrollNotificationText { get; } = "Tap \"Request Enrollment\" and we'll send you an email with next steps.";
        /// <summary>
        /// This is the only settable label here. FillData changes it for collections, and views see
        /// it only through ButtonText.
        /// </summary>
        public string StartProgramTitle { get; set; } = "Start Guide";

        public XStyle EnrollButtonStyle { get; } = AppRes.StyleGuide.PrimaryButtonStyle;
        /// <summary>
        /// This style sets only text colours. The pressed and focused states share GreenDark, and
        /// the disabled state uses Gray7.
        /// </summary>
        public XStyle HintButtonTitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Text_Focused = AppRes.ColorGuide.GreenDark,
            Font = FontType.System_Regular,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f
        };
        /// <summary>
        /// Normal uses the 50 transparency level and pressed uses 30. StartWorkoutButtonStyle below
        /// uses the same two levels the other way round.
        /// </summary>
        public XStyle StartVideoButtonStyle { get; }= new XStyle
        {
            Background = AppRes.ColorGuide.Transparent50,
            Background_Pressed = AppRes.ColorGuide.Transparent30,
        };
        public XStyle TitleTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LineHeight = 26,
            LetterSpacing = 0.3f,
        };
        public XStyle DurationTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = 0.2f,
        };
        public XStyle CostTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = 0.2f,
        };
        /// <summary>
        /// Unlike the other text styles, line height equals font size here (12 and 12).
        /// </summary>
        public XStyle TagTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 12,
            LetterSpacing = 0.2f,
        };
        public XStyle DescriptionTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f,
        };
        public XStyle ExerciseInProgress { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Size = 12,
            Font = FontType.System_Regular
        };
        public XStyle StartWorkoutButtonStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent30,
            Background_Pressed = AppRes.ColorGuide.Transparent50
        };
        /// <summary>
        /// This is the injected top-level manager. The per-user ProgramsManager property is read
        /// from it on every ScreenAppearing.
        /// </summary>
        private readonly IProgramsManager _programsManager;
        private List<TagViewModel> _tags;
        private ICommand _startProgramCommand;
        private string _videoUrl;
        private string _imageUrl;
        private string _description;
        private string _subheaderDurationCost;
        private string _subheaderCost;
        private string _subheaderDuration;
        private string _title;
        /// <summary>
        /// This holds the enum's default value until FillData sets the real status.
        /// </summary>
        private ProgramStatus _currentUserState;
        private bool _isVideoPlaying;

        /// <summary>
        /// The constructor only stores the dependency; no data is loaded until the screen appears.
        /// </summary>
        public ProgramDetailsViewModel(IProgramsManager programsManager)
        {
            _programsManager = programsManager;
        }

        public IUserProgramsManager ProgramsManager { get; private set; }
        public IUserProgramStatusInfoModel StatusInfo { get; private set; }
        /// <summary>
        /// This is null-safe for bindings read before ScreenAppearing, but FillData and the start
        /// command use it without a check.
        /// </summary>
        public IProgramInfoModel ProgramInfo => StatusInfo?.Program;

        /// <summary>
        /// The player opener is resolved from the Mvx container on every read, not cached.
        /// </summary>
        protected INativeVideoPlayerOpener VideoPlayerOpener => Mvx.Resolve<INativeVideoPlayerOpener>();

        public override System.Threading.Tasks.Task Initialize()
        {
            // The title is set before the base initialization runs.
            DisplayTitle = "Guide Details";
            return base.Initialize();
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The position is stored as text, for example 42 becomes "42", and ReloadFromBundle
            // parses it back.
            bundle.Data[nameof(CurrentPosition)] = CurrentPosition.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // If the key is missing, CurrentPosition keeps its current value, which is 0 on a new
            // instance. int.Parse would throw on text that is not an integer.
            if(state.Data.TryGetValue(nameof(CurrentPosition), out string position))
            {
                CurrentPosition = int.Parse(position);
            }
        }

        public override void ScreenAppearing()
        {
            // The per-user manager is fetched again on every appearance, not kept from
            // construction.
            ProgramsManager = _programsManager.CurrentUserProgramsManager;
            // The status id comes from the navigation parameter; the lookup runs each time the
            // screen appears, so status changes made elsewhere show up on return.
            StatusInfo = ProgramsManager.GetUserProgramsStatusInfo(Parameter.UserProgramStatusId);

            // StatusInfo is dereferenced here and in FillData without a null check, so the id must
            // resolve to a known status.
            Mobile.Util.Analytics.TrackView($"Program Details: [{StatusInfo.Program.Name}]");

            // The analytics view is sent before the bound properties are filled.
            FillData();
        }

        /// <summary>
        /// FillData does not set SubheaderCost, so unless something else sets it,
        /// SubheaderDurationCost equals SubheaderDuration. Setting CurrentUserState here also
        /// updates the button and hint visibility.
        /// </summary>
        private void FillData()
        {
            Title = StatusInfo.Program.Name;
            CurrentUserState = StatusInfo.CurrentStatus;
            // Builds text such as "6 weeks - started": the duration part is lowercased and joined
            // to the status's display text.
            SubheaderDuration = $"{$"{ProgramInfo.DurationValue} {ProgramInfo.DurationInterval}".ToLower()} - {StatusInfo.CurrentStatus.Display()}";
            // A new tag list replaces the old one on each appearance. Each TagViewModel lowercases
            // its text.
            Tags = ProgramInfo.Tags.Select(t => new TagViewModel(t.Text)).ToList();
            Description = ProgramInfo.Description;
            ImageUrl = ProgramInfo.VideoPreviewImageUrl;
            // Setting VideoUrl also updates StartVideoButtonVisible.
            VideoUrl = ProgramInfo.VideoUrl;
            // Collections reuse the same button but relabel it; ButtonText is raised by hand
            // because StartProgramTitle has no change notification.
            if(ProgramInfo.ProgramType.Equals(CYRINO.ProgramService.Dto.ProgramTypes.Collection))
            {
                StartProgramTitle = "View Collection";
                RaisePropertyChanged(() => ButtonText);
            }
        }

        /// <summary>
        /// Created once and cached, unlike the other commands, which build a new instance on every
        /// get.
        /// </summary>
        public ICommand StartProgramCommand => _startProgramCommand ?? (_startProgramCommand = new AlbevanAsyncCommand(
            async () =>
            {
                // Analytics for the tap is sent before the loader is shown, so it is recorded even
                // if preparation fails.
                AnalyticsEx.TrackAction($"Button: Start Program [{ProgramInfo.Name}]", this.AnalyticsTitle);
                // Each path below hides the loader again. On a failed preparation, the loader
                // stays up until the failure handling has finished.
                this.ShowBlockingLoaderWithMessage(true, "We think you're really going to like this one. Hold on while it loads!");
                // The status data manager is looked up by both ids from this screen's navigation
                // parameter.
                var statusManager = ProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);
                // The token is fetched before any awaits and checked after the start call, so a
                // cancelled load returns without navigating.
                var token = TokensController.GetCToken("PrepareProgramAsync");
                // A program is prepared only when its stored copy is older than the program's
                // modified date; a failed preparation stops here before the start call.
                if(statusManager.NeedsToBePrepared(StatusInfo.Program.ModifiedDate))
                {
                    // Preparation gets the modified date so the stored copy can be brought up to
                    // it, and it gets the token so it can be cancelled.
                    var prepareResult = await statusManager.PrepareProgramAsync(StatusInfo.Program.ModifiedDate, token);
                    if(prepareResult.Failed)
                    {
                        // The failure handler decides what the user sees from the response status.
                        // No navigation follows.
                        await this.DefaultHandlingOnFailedResponse(prepareResult.Status);
                        this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                        return;
                    }
                }

                // The details are read after preparation so that CanBeStarted and CurrentStatus
                // reflect the prepared data.
                var initialStatusDetails = statusManager.GetStatusDetails();
                // CanBeStarted chooses between a new start and routing an already started or
                // finished program.
                if(initialStatusDetails.CanBeStarted)
                {
                    // The start call is given no cancellation token. Cancellation is only checked
                    // after it returns.
                    var startProgramResult = await statusManager.StartProgramAsync();
                    this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                    // The loader is hidden before the cancellation check so that it never stays on
                    // screen after an early return.
                    if(token.IsCancellationRequested)
                        return;

                    switch(startProgramResult.Status)
                    {
                        case NetworkStatus.Success:
                            // Navigation uses the details read before the start call, so the
                            // program and ids are the same as in the prepared data.
                            PushToAproppriateOverview(initialStatusDetails);
                            break;
                        // Any non-success status is passed to the shared failure handling, and the
                        // user stays on this screen.
                        default:
                            await this.DefaultHandlingOnFailedResponse(startProgramResult.Status);
                           return;
                    }
                }
                else
                {
                    // A program that cannot be started is routed by its status: running programs
                    // open the overview, finished ones the recap, and any other status closes this
                    // screen after an alert.
                    this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                    // The status here comes from the details read after preparation, not from the
                    // CurrentUserState bound to the view.
                    switch(initialStatusDetails.CurrentStatus)
                    {
                        case ProgramStatus.Started:
                            PushToAproppriateOverview(initialStatusDetails);
                            break;
                        case ProgramStatus.Completed:
                            PushToAproppriateRecap(initialStatusDetails);
                            break;
                        default:
                            await AlertDialogService.ShowAlert(AlertDialogType.ServicesUnavailable);
                            await NavigationService.Close(this);
                            break;
                    }
                }
            }));

        /// <summary>
        /// Replace swaps this screen for the target rather than stacking on top, so Back does not
        /// return to the details page.
        /// </summary>
        private void PushToAproppriateOverview(IUserProgramStatusDetailsModel statusDetailsModel)
        {
            // Only the overview route passes a bundle; the recap route sends just the navigation
            // parameter.
            var bundle = new MvxBundle();
            // The bundle carries a false flag that the overview screen reads on arrival.
            bundle.Write(new Wrap<bool>(false));
            // The ids come from the status details model rather than from this screen's own
            // Parameter.
            var parameter = new ProgramsNavigationParameter(statusDetailsModel.ProgramId, statusDetailsModel.UserProgramStatusId);
            // The overview screen is chosen by whether the program has a progress overview.
            if(statusDetailsModel.Program.HasProgressOverview)
            {
                NavigationService.Replace<ProgramDetailsViewModel, ProgramOverviewViewModel, ProgramsNavigationParameter>(parameter, bundle);
            }
            else
            {
                NavigationService.Replace<ProgramDetailsViewModel, ProgramOverviewNoTabsViewModel, ProgramsNavigationParameter>(parameter, bundle);
            }
        }

        /// <summary>
        /// This follows the same choice as the overview route, based on HasProgressOverview, but
        /// sends no bundle.
        /// </summary>
        private void PushToAproppriateRecap(IUserProgramStatusDetailsModel statusDetailsModel)
        {
            var parameter = new ProgramsNavigationParameter(statusDetailsModel.ProgramId, statusDetailsModel.UserProgramStatusId);
            // The recap screen is chosen by whether the program has a progress overview.
            if(statusDetailsModel.Program.HasProgressOverview)
            {
                NavigationService.Replace<ProgramDetailsViewModel, ProgramRecapViewModel, ProgramsNavigationParameter>(parameter);
            }
            else
            {
                NavigationService.Replace<ProgramDetailsViewModel, ProgramRecapNoTabsViewModel, ProgramsNavigationParameter>(parameter);
            }
        }

        /// <summary>
        /// This command only records a video start event, and a new command object is built on
        /// every read.
        /// </summary>
        public ICommand StartVideoCommand => new AlbevanCommand(TrackVideoStart);
        public ICommand EnrollHintCommand => new AlbevanAsyncCommand(
            async () =>
            {
                // The dialog is shown with a null title and a single "Ok" button.
                await AlertDialogService.ShowOkDialog(null, EnrollNotificationText, "Ok");
            });
        public ICommand EnrollCommand => new AlbevanAsyncCommand(async () =>
        {
            // Free, purchased and enrolled programs start directly, matching the states in which
            // ButtonVisible is true; any other state sends an enrollment request confirmation
            // instead.
            switch(CurrentUserState)
            {
                case ProgramStatus.Free:
                case ProgramStatus.Purchased:
                case ProgramStatus.Enrolled:
                    // ICommand.Execute returns void, so this command ends without waiting for the
                    // asynchronous start flow.
                    StartProgramCommand.Execute(null);
                    break;
                default:
                    // The interrupter call is awaited, so this command completes only after that
                    // screen returns a result. On Android the image name is lowercased to
                    // "emailsentillustration"; other platforms use "icon_email_sent_illustration".
                    await NavigationService.Navigate<ProgramConfirmationInterrupterViewModel, InfoInterrupterParams, BooleanInterrupterResult>(new InfoInterrupterParams()
                    {
                        Title = "Congrats! Your request has \nbeen sent.",
                        Body = "Check your email for the link to get the \n \"Healthy Living\" program.",
                        ImagePath = AppRes.Platform.Equals(PlatformType.Android)? "emailSentIllustration".ToLower() : "icon_email_sent_illustration"
                });
                    break;
            }
        });

        public ICommand VideoPlayCommand => new AlbevanCommand(() =>
        {
            // The stored VideoUrl is opened in the native player, tagged with the program preview
            // screen name.
            VideoPlayerOpener.Open(VideoUrl, false, ScreenName.ProgramPreview);
        });
        public string SubheaderDuration
        {
            get { return _subheaderDuration; }
            set
            {
                // SetProperty stores the value and notifies first; the combined subheader is then
                // rebuilt from the new value.
                SetProperty(ref _subheaderDuration, value);

                // Both halves feed SubheaderDurationCost, so each setter rebuilds it; a null half
                // adds nothing to the joined string.
                SubheaderDurationCost = SubheaderDuration + SubheaderCost;
            }
        }

        public string SubheaderCost
        {
            get { return _subheaderCost; }
            set
            {
                SetProperty(ref _subheaderCost, value);

                // Null halves concatenate as empty, so duration "6 weeks - started" with a null
                // cost gives just "6 weeks - started".
                SubheaderDurationCost = SubheaderDuration + SubheaderCost;
            }
        }

        /// <summary>
        /// Both a null URL and an empty URL hide the start video button.
        /// </summary>
        public bool StartVideoButtonVisible => !string.IsNullOrEmpty(VideoUrl);
        /// <summary>
        /// For example, a Priced program gives "Request Enrollment" on iOS and "Purchase Program"
        /// elsewhere. Started, Completed and any other status give an empty string.
        /// </summary>
        public string ButtonText
        {
            get
            {
                switch (CurrentUserState)
                {
                    case ProgramStatus.Free:
                    case ProgramStatus.Purchased:
                    case ProgramStatus.Enrolled:
                        return StartProgramTitle;
                    case ProgramStatus.Priced:                        
                        // On iOS a priced program offers enrollment instead of purchase.
                        return AppRes.Platform.Equals(PlatformType.iOS) ? EnrollButtonTitle : PurchaseProgramTitle;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// This is true for the same three states that make ButtonText return StartProgramTitle, so
        /// a Priced label is computed while the button stays hidden.
        /// </summary>
        public bool ButtonVisible => CurrentUserState.Equals(ProgramStatus.Free) || CurrentUserState.Equals(ProgramStatus.Purchased) || CurrentUserState.Equals(ProgramStatus.Enrolled);
        /// <summary>
        /// HintVisible is true only for Priced, and ButtonVisible is never true for Priced, so the
        /// two are never shown together.
        /// </summary>
        public bool HintVisible => CurrentUserState.Equals(ProgramStatus.Priced);
        public ProgramStatus CurrentUserState
        {
            get { return _currentUserState; }
            set
            {
                // The three derived properties are raised even when SetProperty finds the value
                // unchanged.
                SetProperty(ref _currentUserState, value);

                // ButtonText and ButtonVisible depend on this state but have no backing fields, so
                // they must be raised here.
                RaisePropertyChanged(() => ButtonText);
                RaisePropertyChanged(() => ButtonVisible);
                RaisePropertyChanged(() => HintVisible);
            }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        public string SubheaderDurationCost
        {
            get { return _subheaderDurationCost; }
            set { SetProperty(ref _subheaderDurationCost, value); }
        }
        public List<TagViewModel> Tags
        {
            get { return _tags; }
            set { SetProperty(ref _tags, value); }
        }
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        public string ImageUrl
        {
            get { return _imageUrl; }
            set { SetProperty(ref _imageUrl, value); }
        }

        /// <summary>
        /// VideoUrl is used both by VideoPlayCommand and for the visibility of the start video
        /// button.
        /// </summary>
        public string VideoUrl
        {
            get { return _videoUrl; }
            set
            {
                // The value is stored first so that StartVideoButtonVisible reads the new URL when
                // it is raised.
                SetProperty(ref _videoUrl, value);
                // StartVideoButtonVisible is derived from VideoUrl and has to be raised whenever
                // the URL changes.
                RaisePropertyChanged(() => StartVideoButtonVisible);
            }
        }

        /// <summary>
        /// This is a plain auto-property with no change notification. Its only handling here is the
        /// save to and restore from the bundle.
        /// </summary>
        public int CurrentPosition { get; set; }

        /// <summary>
        /// VideoEnded sets this to false. The setter notifies only when the value changes.
        /// </summary>
        public bool IsVideoPlaying
        {
            get { return _isVideoPlaying; }
            set { SetProperty(ref _isVideoPlaying, value); }
        }

        /// <summary>
        /// DateTime.Now is labelled UTC without conversion, so the text shows local clock time:
        /// 14:00 local stays 14:00 but is marked as UTC.
        /// </summary>
        public void TrackVideoStart()
        {
            AnalyticsEx.TrackState(
                "Program Video",
                "Video start",
                $"Member started watching video {Title} at {DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Utc)}");
        }

        /// <summary>
        /// This uses the same category as the local video events, with a different action label for
        /// remote playback.
        /// </summary>
        public void TrackRemoteVideoCompleted()
        {
            AnalyticsEx.TrackState(
           "Program Video",
           "Remote Video viewed",
           $"Video {Title} was viewed");
        }

        /// <summary>
        /// This matches TrackVideoStart except for the action label, and it formats the time the
        /// same way.
        /// </summary>
        public void TrackRemoteVideoStart()
        {
            AnalyticsEx.TrackState(
               "Program Video",
               "Remote Video start",
               $"Member started watching video {Title} at {DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Utc)}");
        }

        public void VideoEnded()
        {
            // The playing flag is cleared before the completion event is tracked.
            IsVideoPlaying = false;
            TrackVideoCompleted();
        }

        public void TrackVideoCompleted()
        {
            AnalyticsEx.TrackState(
                    "Program Video",
                    "Video viewed",
                    $"Video {Title} was viewed");
        }
    }

    /// <summary>
    /// Each tag builds its own XStyle instance with the tag background colour and a corner radius
    /// of 2.
    /// </summary>
    public class TagViewModel : MvxNotifyPropertyChanged, ITagViewModel
    {
        public XStyle Style { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.FocusTagBg,
            Background_Pressed = AppRes.ColorGuide.FocusTagBg,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Size = 12,
            LineHeight = 19,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
            BorderRadius = 2
        };

        public TagViewModel(string text)
        {
            // Tags are shown lowercase no matter how they were entered; a null text throws here.
            Text = text.ToLower();
        }

        /// <summary>
        /// Only the constructor lowercases. A later assignment through this setter is stored as
        /// given and raises no change notification.
        /// </summary>
        public string Text { get; set; }
    }
}
