/*
 * Runs one cardio workout screen without heart rate. It times the workout and can record a GPS
 * route and distance, then either saves the workout with a rating or discards it. Initialize
 * builds the session model from the launcher parameter. If the session service already holds an
 * unfinished controller, it reattaches to that controller's timer, route and location callbacks;
 * otherwise ViewCreated starts a new session. Timer ticks, location samples and GPS status
 * callbacks from the controller update the bound properties. Rate is reached from back press,
 * returning to the foreground, or RateWorkout, and routes to saving, discarding or resuming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.LocalNotifications;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;
using CYRINO.Health.Core.Modules.Workouts.Controller;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using static CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.BaseWorkoutRecapViewModel;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    [BottomNavigation(TabBarType.Training)]
    public class CardioTrackingWithoutHRViewModel : AlbevanViewModel<CardioTrackingLauncherParameter>, IOnGpsStatusChanged, IGpsSettingsListener, ILocationListener
    {
        protected readonly ILocalNotificationService _notificationService;
        protected readonly IGPSChecker _gpsChecker;
        protected ISettingsService SettingsService;
        protected IWorkoutDataManager WorkoutDataManager;
        protected IMvxMessenger Messenger;
        protected IWorkoutSessionService _workoutSessionsService;

        /// <summary>
        /// The controller for the current session, either started by StartWorkout or reattached in
        /// Initialize. Rate and OnGpsStatusChanged dereference it directly, so they need a session
        /// to exist first.
        /// </summary>
        protected IWorkoutSessionController _session;
        /// <summary>
        /// Set to true by RunInBackgroundMode and to false by RunInForegroundMode.
        /// </summary>
        protected bool _isInBackground;

        protected int _id;
        protected string _name;
        protected ZoneWorkoutSessionModel _sessionModel;
        protected bool _isStarted;
        protected bool _isPaused;
        protected bool _isDataChanged;
        protected float _distance;
        protected List<LocationDataModel> _route;
        protected bool _shouldFinishWorkout;
        protected bool _isEnded;
        protected string _profileKey;
        private bool _isTrackRouteOn;
        private int _timeElapsed;

        /// <summary>
        /// Each command getter builds a new command instance on every read. PauseWorkout and
        /// ResumeWorkout are also executed internally by the GPS and track-route logic.
        /// </summary>
        public ICommand PauseWorkout
        {
            get { return new AlbevanCommand(PauseWorkoutSession); }
        }

        public ICommand ResumeWorkout
        {
            get { return new AlbevanCommand(ResumeWorkoutSession); }
        }

        /// <summary>
        /// Runs Rate, the end-of-workout dialog that decides between saving, discarding and
        /// continuing.
        /// </summary>
        public ICommand RateWorkout
        {
            get { return new AlbevanAsyncCommand(Rate); }
        }

        public ICommand RunInBackgroundModeCommand
        {
            get { return new AlbevanCommand(RunInBackgroundMode); }
        }

        public ICommand RunInForegroundModeCommand
        {
            get { return new AlbevanAsyncCommand(RunInForegroundMode); }
        }

        /// <summary>
        /// Fixed styles exposed for the view to bind to; they hold no state.
        /// </summary>
        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };

        public XStyle StopButton { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.BrandDanger,
            Background_Pressed = AppRes.ColorGuide.DarkRed,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.System_Regular,
            Size = 16,
            BorderRadius = 3
        };

        public virtual XStyle PauseButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.System_Regular,
            Size = 16,
            BorderWidth = 2,
            BorderRadius = 3
        };

        public XStyle IndicatorLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Light,
            Size = 50
        };

        /// <summary>
        /// The session service is not injected here; Initialize resolves it from the container and
        /// may leave it null.
        /// </summary>
        public CardioTrackingWithoutHRViewModel(ILocalNotificationService notificationService, IGPSChecker gpsChecker, ISettingsService settingService, IWorkoutDataManager dataManager, IMvxMessenger messenger)
        {
            _notificationService = notificationService;
            _gpsChecker = gpsChecker;
            SettingsService = settingService;
            WorkoutDataManager = dataManager;
            Messenger = messenger;
        }

        public bool ShouldKeepScreenOn =>
            SettingsService.ShouldKeepScreenOn;

        /// <summary>
        /// On Android the value is stored as given. On other platforms the setter first checks
        /// location permission and may prompt, show a dialog, pause or resume. Every path writes
        /// the field to SettingsService.IsTrackRoute at the end, and the asynchronous callbacks
        /// write it again once the user answers.
        /// </summary>
        public virtual bool IsTrackRouteOn
        {
            get { return _isTrackRouteOn; }
            set
            {
                if (AppRes.Platform == PlatformType.Android)
                {
                    SetProperty(ref _isTrackRouteOn, value);
                }
                else
                {
                    // The permission status is read once, and every branch below decides on this
                    // snapshot.
                    LocationServiceState locationState = _gpsChecker.Status;

                    // Turning the route on without authorization: prompt when the status is
                    // undetermined, otherwise show the location dialog.
                    if (value && locationState != LocationServiceState.Authorized)
                    {
                        if (locationState == LocationServiceState.NotDetermined)
                        {
                            // The permission prompt's callbacks set the field, then notify and
                            // persist it once the user answers.
                            _gpsChecker.CheckStatus(() =>
                            {
                                _isTrackRouteOn = true;
                                RaisePropertyChanged(() => IsTrackRouteOn);
                                SettingsService.IsTrackRoute = _isTrackRouteOn;
                            }, () =>
                            {
                                _isTrackRouteOn = false;
                                RaisePropertyChanged(() => IsTrackRouteOn);
                                SettingsService.IsTrackRoute = _isTrackRouteOn;
                            });
                        }
                        else
                        {
                            _gpsChecker.ShowLocationDialog(this);
                            // The field is cleared here, then notified and persisted below.
                            _isTrackRouteOn = false;
                        }
                    }
                    else if (locationState == LocationServiceState.Authorized && value == false && _isTrackRouteOn)
                    {
                        // The field stays true until the user dismisses the dialog, and is then
                        // notified and persisted.
                        AlertDialogService.ShowOkDialog(TrackRouteDialogResource.Title, TrackRouteDialogResource.Message, TrackRouteDialogResource.PositiveText)
                            .ContinueWith(t =>
                            {
                                _isTrackRouteOn = false;
                                RaisePropertyChanged(() => IsTrackRouteOn);
                                SettingsService.IsTrackRoute = _isTrackRouteOn;
                            }, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else if (locationState == LocationServiceState.Authorized && value)
                    {
                        if (IsPaused)
                            ResumeWorkout.Execute(null);
                        _isTrackRouteOn = true;
                    }
                    else if (value == false && locationState == LocationServiceState.Denied)
                    {
                        if (!IsPaused)
                            PauseWorkout.Execute(null);

                        _gpsChecker.ShowLocationDialog(this);
                    }
                    else
                        _isTrackRouteOn = value;

                    RaisePropertyChanged(() => IsTrackRouteOn);
                }
                SettingsService.IsTrackRoute = _isTrackRouteOn;
            }
        }

        /// <summary>
        /// Also sets the screen title and the analytics title. A name "X" gives the analytics title
        /// "Cardio Tracking: X".
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                DisplayTitle = _name;
                AnalyticsTitle = "Cardio Tracking: " + _name;
                RaisePropertyChanged(() => Name);
            }
        }

        public ZoneWorkoutSessionModel SessionModel
        {
            get { return _sessionModel; }
            set
            {
                _sessionModel = value;
                RaisePropertyChanged(() => SessionModel);
            }
        }

        public bool IsEnded
        {
            get { return _isEnded; }
            set
            {
                _isEnded = value;
                RaisePropertyChanged(() => IsEnded);
            }
        }

        /// <summary>
        /// Runs before ViewCreated, and StartWorkout depends on the SessionModel built here.
        /// Assigning IsTrackRouteOn goes through the setter, so on non-Android platforms this can
        /// already prompt or show a dialog. With an undetermined status the field is still false
        /// when TrackRoute is copied below, and the later answer does not update SessionModel.
        /// </summary>
        public override async Task Initialize()
        {
            _id = Parameter.WorkoutId;
            IsTrackRouteOn = Parameter.IsTrackRouteOn;
            _profileKey = Parameter.ProfileDbKey;
            Mvx.TryResolve(out _workoutSessionsService);

            Route = new List<LocationDataModel>();

            var workout = WorkoutDataManager.GetWorkout(_id, false);

            SessionModel = new ZoneWorkoutSessionModel
            {
                WorkoutTemplate = null,
                Profile = null,
                TrackRoute = IsTrackRouteOn,
                Type = WorkoutDataManager.GetLastSelectedActivityType(),
                IsWithoutHeartRate = true,
                WorkoutTemplateId = _id,
                Name = workout.Name
            };

            // The displayed name is the activity type, while the session model keeps the stored
            // workout's name.
            Name = WorkoutDataManager.GetLastSelectedActivityType().ToString();

            // Cancels a local notification whose id is the hash code of a fixed string.
            _notificationService.CancelNotification("662072dd-daf5-457c-8584-0eb0ea1c9ff2".GetHashCode());

            // Reattaches to a running session. Setting IsStarted here makes the StartWorkout call
            // from ViewCreated return early, so no second session or timer subscription is
            // created.
            if (_workoutSessionsService?.ActiveSessionController != null && !_workoutSessionsService.ActiveSessionController.IsFinished)
            {
                _session = _workoutSessionsService.ActiveSessionController;
                IsStarted = true;
                IsPaused = _session.IsPaused;

                _session.OnTimerTick += Timer_Elapsed;

                SessionModel = await _session.GetSessionModel();
                // A session model loaded from the controller is flagged as without heart rate
                // again.
                SessionModel.IsWithoutHeartRate = true;

                Route = _session.GetLocations();
                // Redirects the controller's location callbacks to this instance.
                _workoutSessionsService.UpdateLocationListener(this);
            }
        }

        /// <summary>
        /// Starts the workout once the view exists. StartWorkout does nothing when Initialize
        /// reattached to a running session.
        /// </summary>
        public override void ViewCreated()
        {
            base.ViewCreated();

            StartWorkout();
        }

        /// <summary>
        /// Each flag is restored only when its key is present, parsed from the "True"/"False" text
        /// that SaveStateToBundle writes.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // IsStarted
            string isStart;
            if (state.Data.TryGetValue(nameof(IsStarted), out isStart))
            {
                IsStarted = bool.Parse(isStart);
            }

            // IsEnded
            string isEnded;
            if (state.Data.TryGetValue(nameof(IsEnded), out isEnded))
            {
                IsEnded = bool.Parse(isEnded);
            }
        }

        /// <summary>
        /// Stores the flags as bool.ToString text, which ReloadFromBundle reads back with
        /// bool.Parse.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            bundle.Data[nameof(IsStarted)] = IsStarted.ToString();
            bundle.Data[nameof(IsEnded)] = IsEnded.ToString();
        }

        /// <summary>
        /// The controller is paused directly, not through PauseWorkoutSession, so IsPaused still
        /// shows only a pause the user made. The Neutral branch relies on this.
        /// </summary>
        protected virtual async Task Rate()
        {
            _session.Pause();

            AlertAnswerType result = await AlertDialogService.ShowEndWorkoutAlert();

            switch (result)
            {
                case AlertAnswerType.Positive:
                    await EndWorkout();
                    break;
                case AlertAnswerType.Negative:
                    EndWorkoutWithoutSaving();
                    break;
				case AlertAnswerType.Neutral:
						// The session is resumed before OnGpsStatusChanged runs, because that
						// handler returns early while the session is paused. GPS state is then
						// rechecked so a fix lost during the dialog pauses the workout again.
						// A workout the user paused stays paused.
						if (IsPaused)
							break;
						_session.Resume();
						// Any location state other than Authorized counts as disabled. For
						// example, Denied leads OnGpsStatusChanged to pause the workout and show
						// the location dialog.
						var status = GpsStatus.Enabled;
            	if (_gpsChecker.CheckStatus() != LocationServiceState.Authorized)
      					status = GpsStatus.Disabled;
  					OnGpsStatusChanged(status);
						break;
            }
        }

        /// <summary>
        /// Reports the back press as handled whatever the user answers. Any navigation happens
        /// inside the branch Rate chose.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            await Rate();
            return true;
        }

        /// <summary>
        /// Stops the session, then waits for the rating screen. A null result is stored as rating 0
        /// with a null comment. The finished workout is then recorded and announced. If the
        /// training categories screen is in the navigation stack, this screen is replaced by the
        /// recap; otherwise it just closes.
        /// </summary>
        private async Task EndWorkout()
        {
            StopWorkout();
            RateStateInfoResult result = await NavigationService.Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());

            WorkoutDataManager.UpdateCardioUserWorkout(SessionModel.Id, (WorkoutRating)(result?.Rating ?? 0), result?.Comment);
            WorkoutDataManager.UpdateFinishedZoneWorkoutSession(SessionModel.Id);
            Messenger.Publish(new WorkoutIsCompleteMessage(this, WorkoutType.Cardio, SessionModel.Id));

            if (NavigationService.GetNavigationStack().Any(x => x == typeof(TrainingCategoriesViewModel)))
            {
                var paramter = new WorkoutParametrs
                {
                    UserWorkoutKey = SessionModel.Id,
                    ShowRepeatWorkout = false,
                    ShowFavoriteIcon = true,
                    ShowViewHistory = true
                };
                await NavigationService.Replace<CardioTrackingWithoutHRViewModel, CardioWorkoutWithoutHRRecapViewModel, WorkoutParametrs>(paramter);
            }
            else
            {
                await NavigationService.Close(this);
            }
        }

        /// <summary>
        /// Stops the foreground service and cancels the current workout in the data manager, so
        /// nothing is saved before the screen closes.
        /// </summary>
        protected virtual void EndWorkoutWithoutSaving()
        {
            _workoutSessionsService?.StopServiceInForeground();
            WorkoutDataManager.CancelCurrentWorkout();
            IsStarted = false;
            NavigationService.Close(this);
        }

        public void Close()
        {
            NavigationService.Close(this);
        }

        /// <summary>
        /// CurrentTime is taken as whole seconds by the time string properties below.
        /// </summary>
        private void Timer_Elapsed(object sender, TimerTickEventArgs e)
        {
            TimeElapsed = e.CurrentTime;
        }

        private void RunInBackgroundMode()
        {
            _isInBackground = true;
        }

        /// <summary>
        /// Coming back to the foreground always opens the end-of-workout dialog.
        /// </summary>
        protected virtual async Task RunInForegroundMode()
        {
            _isInBackground = false;
            await Rate();
        }

        /// <summary>
        /// Reassigning the property runs the setter logic, so the value can only be kept or turned
        /// off. For example, on iOS with the value true and status Denied, false is assigned: the
        /// workout pauses, the dialog opens and the field stays true.
        /// </summary>
        public ICommand RecheckLocationServiceState
        {
            get
            {
                return new AlbevanCommand(() => IsTrackRouteOn = IsTrackRouteOn && _gpsChecker.Status == LocationServiceState.Authorized);
            }
        }

        /// <summary>
        /// The IsStarted guard keeps the screen at one session. The session service must already be
        /// resolved, because it is used here without a null check. This instance is passed in to
        /// receive the session's location and GPS callbacks.
        /// </summary>
        public virtual void StartWorkout()
        {
            if (IsStarted)
            {
                return;
            }

            _session = _workoutSessionsService.StartWorkoutSession(SessionModel, this);
            IsStarted = true;

            AnalyticsEx.TrackAction($"Start: [{"No HR Freeflow"}]", AnalyticsTitle);
            _session.OnTimerTick += Timer_Elapsed;
        }

        /// <summary>
        /// The timer is unsubscribed first, so no ticks reach the view after finishing. The
        /// blocking loader is hidden only when FinishWorkoutSession returns a result; with no
        /// session service it stays shown.
        /// </summary>
        public virtual void StopWorkout()
        {
            if (_session != null)
            {
                _session.OnTimerTick -= Timer_Elapsed;
            }

            ShowBlockingLoader = true;
            WorkoutSessionResult result = _workoutSessionsService?.FinishWorkoutSession(false);
            _workoutSessionsService?.StopServiceInForeground();

            if (result != null)
            {
                ShowBlockingLoader = false;
            }

            IsStarted = false;
        }

        public void StopListener()
        {
            _workoutSessionsService?.ClearLocationListener();
        }

        /// <summary>
        /// The guard makes repeated pauses, or a pause before the start, do nothing. IsPaused is
        /// set before the controller is paused.
        /// </summary>
        protected virtual void PauseWorkoutSession()
        {
            if (!IsStarted || IsPaused)
            {
                return;
            }

            IsPaused = true;
            _session?.Pause();
        }

        /// <summary>
        /// Resuming works only for a started, paused workout; otherwise nothing happens.
        /// </summary>
        protected virtual void ResumeWorkoutSession()
        {
            if (!IsStarted || !IsPaused)
            {
                return;
            }

            IsPaused = false;
            _session?.Resume();
        }

        public bool IsStarted
        {
            get { return _isStarted; }
            set
            {
                _isStarted = value;
                RaisePropertyChanged(() => IsStarted);
            }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                _isPaused = value;
                RaisePropertyChanged(() => IsPaused);
            }
        }

        /// <summary>
        /// Returns early whenever the controller is paused, whether the user paused it or Rate did.
        /// Otherwise a disabled GPS pauses the workout and shows the location dialog, and any other
        /// status resumes it.
        /// </summary>
        public void OnGpsStatusChanged(GpsStatus status)
        {
            if (_session.IsPaused)
            {
                return;
            }

            if (status == GpsStatus.Disabled)
            {
                PauseWorkout.Execute(null);
                _gpsChecker.ShowLocationDialog(this);
            }
            else
            {
                ResumeWorkout.Execute(null);
            }
        }

        public bool IsDataChanged
        {
            get { return true; }
            set { SetProperty(ref _isDataChanged, value); }
        }
        /// <summary>
        /// Each change also notifies IsDataChanged, so bindings on that property refresh with the
        /// distance.
        /// </summary>
        public float Distance
        {
            get { return _distance; }
            set
            {
                _distance = value;
                RaisePropertyChanged(() => Distance);
                RaisePropertyChanged(() => IsDataChanged);
            }
        }

        public List<LocationDataModel> Route
        {
            get { return _route; }
            set { SetProperty(ref _route, value); }
        }

        /// <summary>
        /// The sample is appended to the existing list in place, which SetProperty would not
        /// report, so Route is notified explicitly. Distance takes the sample's Distance value as
        /// it is, without adding it up here.
        /// </summary>
        public void OnLocationChanged(LocationDataModel data)
        {
            Route.Add(data);
            RaisePropertyChanged(() => Route);

            Distance = data.Distance;
        }

        public void GoToSettings()
        {
        }

        /// <summary>
        /// Called through the location dialog this screen passes itself to; declining settings ends
        /// and saves the workout through EndWorkout.
        /// </summary>
        public void CancelSettings()
        {
            EndWorkout();
        }

        /// <summary>
        /// Notifies the four derived time strings along with the value, because they are computed
        /// from the same field.
        /// </summary>
        public int TimeElapsed
        {
            get { return _timeElapsed; }
            set
            {
                _timeElapsed = value;
                RaisePropertyChanged(() => TimeElapsed);
                RaisePropertyChanged(() => TimeString);
                RaisePropertyChanged(() => TimeHour);
                RaisePropertyChanged(() => TimeMin);
                RaisePropertyChanged(() => TimeSec);
            }
        }

        /// <summary>
        /// Formats whole seconds as hours, minutes and seconds; 3725 gives "01:02:05". The hh
        /// specifier shows only the hours component, so whole days do not appear.
        /// </summary>
        public string TimeString
        {
            get { return TimeSpan.FromSeconds(_timeElapsed).ToString(@"hh\:mm\:ss"); }
        }

        /// <summary>
        /// Two-digit hours part of the elapsed time; 3725 gives "01".
        /// </summary>
        public string TimeHour
        {
            get { return TimeSpan.FromSeconds(_timeElapsed).ToString(@"hh"); }
        }

        /// <summary>
        /// Two-digit minutes part of the elapsed time; 3725 gives "02".
        /// </summary>
        public string TimeMin
        {
            get { return TimeSpan.FromSeconds(_timeElapsed).ToString(@"mm"); }
        }

        /// <summary>
        /// Two-digit seconds part of the elapsed time; 3725 gives "05".
        /// </summary>
        public string TimeSec
        {
            get { return TimeSpan.FromSeconds(_timeElapsed).ToString(@"ss"); }
        }
    }
}
