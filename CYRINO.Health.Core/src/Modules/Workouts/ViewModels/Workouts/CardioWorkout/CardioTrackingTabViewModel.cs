/*
 * Runs the cardio workout tracking screen, which has a heart-rate page and, when route tracking is
 * on, a map page. Initialize reads the launch parameter, builds the pages, loads the template and
 * profile, and then gets the session and BLE services. It gets them right away if they are
 * registered, or else when a HeartRateServiceInitializedMessage arrives. It then adopts an
 * unfinished active session or starts a new one, and sends timer ticks and heart-rate readings to
 * the pages. Device status changes pause the workout and open the pairing screen. The end-workout
 * alert either saves the workout and goes to rating and recap, or discards it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.LocalNotifications;
using CYRINO.Health.Core.Modules.Workouts.Controller;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;
using CYRINO.Mobile.Util;
using CardioWorkoutState = CYRINO.Health.Core.CardioWorkoutState;
using ExerciseSettingsParametr = CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings.ExerciseSettingsViewModel.ExerciseSettingsParametr;
using ExerciseSettingsViewModel = CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings.ExerciseSettingsViewModel;
using ExternalDevicesPairParameters = CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices.ExternalDevicesPairViewModel.Parameters;
using ExternalDevicesPairResults = CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices.ExternalDevicesPairViewModel.Results;
using ExternalDevicesPairViewModel = CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices.ExternalDevicesPairViewModel;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioTrackingTabViewModel : CardioTrackingWithoutHRViewModel, IBLEListener
    {
        /// <summary>
        /// Index of the visible page: 0 is the heart-rate page and 1 is the map page, matching the
        /// order CreateTabsAndPages adds them in. The CurrentIndex == 1 checks below mean "the map
        /// page is showing".
        /// </summary>
        private int _currentIndex;
        private IBLEService _bleService;
        /// <summary>
        /// Sum of the segments' DurationValue, set in Initialize. Timer_Elapsed compares elapsed
        /// time against it.
        /// </summary>
        private int _workoutDuration;
        /// <summary>
        /// Set in Initialize and when a disconnect happens in the background on a platform other
        /// than iOS. ModelDisplayed opens the pairing screen once while it is set, then clears it.
        /// </summary>
        private bool _shouldPairAMonitor;
        private List<DBZoneWorkoutSegment> _workoutIntervals;
        private MetabolicProfileModel _profile;
        private bool _isCompleted;
        private bool _isTrackRouteOn;
        /// <summary>
        /// Makes disconnect handling run once per connection. It is set again when monitoring
        /// starts or the session resumes, and cleared after a disconnect has been handled.
        /// Initialize clears it right after cancelling any earlier disconnect notification.
        /// </summary>
        private bool _shouldSendNotification = true;
        private readonly IBleDeviceService _bleDeviceService;
        /// <summary>
        /// Held in a field so the subscription stays alive until the message arrives. MvvmCross
        /// messenger subscriptions are tied to the lifetime of their token.
        /// </summary>
        private MvxSubscriptionToken _heartRateServiceInitializedMessageToken;
        
        public ICommand ShowHeartRateTab { get; private set; }
        public ICommand ShowMapTab { get; private set; }

        public List<CardioTrackingBaseViewModel> Pages { get; set; }
        public CardioTrackingViewModel HeartRateViewModel { get; set; }
        public CardioTrackingMapTabViewModel MapModel { get; private set; }

        /// <summary>
        /// The styles are get-only properties with initializers, so each view model instance builds
        /// its own XStyle objects once. Subclasses can override the virtual ones.
        /// </summary>
        public XStyle PauseInterrupterTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Hint = AppRes.ColorGuide.Green,
            Background = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 18
        };

        public virtual XStyle ButtonLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14
        };

        public virtual XStyle PrimaryButtonStyle{ get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.System_Regular,
            Size = 16,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            BorderWidth = 2,
            BorderRadius = 3
        };

        public virtual XStyle SecondaryButtonStyle { get; } = new XStyle
        { 
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            BorderWidth = 2,
            BorderRadius = 3,
            Size = 16
        };

        public virtual XStyle TrainingFinishedStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font = FontType.System_Regular,
            Size = 16,
            BorderRadius = 0
        };

        public virtual XColor TintColor { get; } = AppRes.ColorGuide.Green;

        public CardioTrackingTabViewModel(ILocalNotificationService notificationService,
            IGPSChecker gpsChecker,
            ISettingsService settingService,
            IWorkoutDataManager workoutDataManager,
            IBleDeviceService bleDeviceService,
            IMvxMessenger messenger) : base(notificationService, gpsChecker, settingService, workoutDataManager, messenger)
        {
            _bleDeviceService = bleDeviceService;
            // The tab commands only set CurrentIndex. The views bound to it pick which page is
            // shown.
            ShowHeartRateTab = new AlbevanCommand(
                () => { CurrentIndex = 0; });
            ShowMapTab = new AlbevanCommand(() => { CurrentIndex = 1; });
        }

        public override bool IsTrackRouteOn
        {
            get
            {
                return _isTrackRouteOn;
            }
            set
            {
                // Android stores the requested value directly, with no permission handling and no
                // dialogs. Every other platform goes through the location-permission checks below.
                if (CYRINO.Health.Core.Resources.AppRes.Platform == PlatformType.Android)
                {
                    SetProperty(ref _isTrackRouteOn, value);
                }
                else
                {
                    var currentStatus = _gpsChecker.Status;
                    // A request to turn tracking on while location access is not authorized. This
                    // also runs from Initialize when the launch parameter asks for route tracking.
                    if (value && currentStatus != LocationServiceState.Authorized)
                    {
                        // When the permission state is still undetermined, the backing field is
                        // set from the permission callbacks, which then notify and persist it.
                        if (currentStatus == LocationServiceState.NotDetermined)
                        {
                            _gpsChecker.CheckStatus(
                                () =>
                                {
                                    // Authorized
                                    _isTrackRouteOn = true;
                                    RaisePropertyChanged(() => IsTrackRouteOn);
                                    SettingsService.IsTrackRoute = _isTrackRouteOn;
                                },
                                () =>
                                {
                                    // Denied
                                    _isTrackRouteOn = false;
                                    RaisePropertyChanged(() => IsTrackRouteOn);
                                    SettingsService.IsTrackRoute = _isTrackRouteOn;
                                });
                        }
                        else
                        {
                            // The permission was refused before, so the user is sent to the
                            // location dialog instead of turning tracking on.
                            _gpsChecker.ShowLocationDialog(this, false);
                            // The field is cleared here, then notified and persisted below.
                            _isTrackRouteOn = false;
                        }
                    }
                    else
                    {
                        // Switching tracking off while the map tab is showing waits for the user
                        // to acknowledge a dialog. The field is cleared only after that, on the UI
                        // context, and then notified and persisted.
                        if (currentStatus == LocationServiceState.Authorized && !value && _isTrackRouteOn && CurrentIndex == 1)
                        {
                            AlertDialogService.ShowOkDialog(
                                TrackRouteDialogResource.Title,
                                TrackRouteDialogResource.Message,
                                TrackRouteDialogResource.PositiveText).ContinueWith(t =>
                                {
                                    _isTrackRouteOn = false;
                                    RaisePropertyChanged(() => IsTrackRouteOn);
                                    SettingsService.IsTrackRoute = false;
                                },
                                TaskScheduler.FromCurrentSynchronizationContext());
                        }
                        else if (currentStatus == LocationServiceState.Authorized && !value && _isTrackRouteOn)
                        {
                            _isTrackRouteOn = false;
                        }
                        else if (currentStatus == LocationServiceState.Authorized && value)
                        {
                            if (IsPaused)
                            {
                                ResumeWorkout.Execute(null);
                            }

                            _isTrackRouteOn = true;
                        }
                        else if (!value && currentStatus == LocationServiceState.Denied && CurrentIndex == 1)
                        {
                            if (!IsPaused)
                            {
                                PauseWorkout.Execute(null);
                            }

                            _gpsChecker.ShowLocationDialog(this, false);
                        }
                        else
                        {
                            _isTrackRouteOn = value;
                        }
                    }

                    // Raised on every non-Android path, even when the field has not changed yet,
                    // so bindings re-read the current value.
                    RaisePropertyChanged(() => IsTrackRouteOn);
                }

                SettingsService.IsTrackRoute = _isTrackRouteOn;
            }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { SetCurrentIndex(value); }
        }

        /// <summary>
        /// Segments of the zone workout template. Initialize sums their DurationValue to get the
        /// planned duration.
        /// </summary>
        public List<DBZoneWorkoutSegment> WorkoutIntervals
        {
            get { return _workoutIntervals; }
            set
            {
                _workoutIntervals = value;
                RaisePropertyChanged(() => WorkoutIntervals);
            }
        }

        /// <summary>
        /// Pushes the profile to every page and raises no change notification itself. Pages must
        /// already exist, so Initialize calls CreateTabsAndPages before it sets this.
        /// </summary>
        public MetabolicProfileModel Profile
        {
            get => _profile;
            set
            {
                _profile = value;
                foreach (var page in Pages)
                {
                    page.Profile = value;
                }
            }
        }

        /// <summary>
        /// The order matters. IsTrackRouteOn must be set before CreateTabsAndPages, because that
        /// method reads it to decide whether a map page is created. Pages must exist before Profile
        /// is assigned, and HeartRateViewModel must exist before Init.
        /// </summary>
        public override Task Initialize()
        {
            _id = Parameter.WorkoutId;
            IsTrackRouteOn = Parameter.IsTrackRouteOn;
            _profileKey = Parameter.ProfileDbKey;

            var dbWorkout = WorkoutDataManager.GetZoneWorkoutTemplate(_id);

            CreateTabsAndPages();

            WorkoutIntervals = dbWorkout.Segments;
            Profile = WorkoutDataManager.GetMetabolicProfile(_profileKey);

            // Only DBKey and Type are read from this model, to build the session's template.
            var zoneWorkout = new ZoneWorkoutModel(dbWorkout.ZoneWorkout);

            SessionModel = new ZoneWorkoutSessionModel
            {
                WorkoutTemplate = new ZoneWorkoutTemplateModel(dbWorkout,
                    zoneWorkout.DBKey,
                    zoneWorkout.Type),
                Profile = Profile,
                TrackRoute = IsTrackRouteOn,
                Type = WorkoutDataManager.GetLastSelectedActivityType(),
                WorkoutTemplateId = _id,
                WorkoutGuidValreRix = dbWorkout.WorkoutGuidValreRix,
                IsTrainerWorkout = dbWorkout.IsTrainerWorkout,
            };

            _workoutDuration = WorkoutIntervals.Sum(i => i.DurationValue);
            Name = dbWorkout.WorkoutName;

            // Each page is started after the heart-rate page has the workout id, profile key and
            // template.
            HeartRateViewModel.Init(_id, _profileKey, SessionModel.WorkoutTemplate);
            foreach (var page in Pages)
            {
                page.Start();
            }

            // Cancels the disconnect notification by its id. SendDisconnectedNotification uses the
            // same string hash, so this removes a notification left over from an earlier run.
            _notificationService.CancelNotification("662072dd-daf5-457c-8584-0eb0ea1c9ff2".GetHashCode());
            _shouldSendNotification = false;
            _shouldPairAMonitor = true;

            // Service startup may finish later, after ModelDisplayed has run. In that case
            // _bleService is still null there, so the null-conditional calls do nothing and the
            // pairing screen opens.
            CheckAndStartServiceIfInitialized();

            ModelDisplayed();

            return Task.FromResult(true);
        }
        
        /// <summary>
        /// Both services must resolve for the workout to start now. Because &amp;&amp;
        /// short-circuits, _bleService stays unresolved when the session service is missing.
        /// Otherwise the start waits for the messenger notification.
        /// </summary>
        private void CheckAndStartServiceIfInitialized()
        {
            if (Mvx.TryResolve(out _workoutSessionsService) && Mvx.TryResolve(out _bleService))
            {
                TaskHelper.RunNotAwaited(StartWorkoutIfHeartRateServiceInitialized());
            }
            else
            {
                _heartRateServiceInitializedMessageToken = Messenger.Subscribe<HeartRateServiceInitializedMessage>(HeartRateServiceInitialized);
            }
        }

        /// <summary>
        /// Runs when the heart-rate service reports it is ready. It continues with the same start
        /// routine, without awaiting it.
        /// </summary>
        private void HeartRateServiceInitialized(HeartRateServiceInitializedMessage heartRateServiceInitializedMessage)
        {
            TaskHelper.RunNotAwaited(StartWorkoutIfHeartRateServiceInitialized());
        }
        
        private async Task StartWorkoutIfHeartRateServiceInitialized()
        {
            // Reached after the message when the fields are still null. Mvx.Resolve is used here,
            // not TryResolve, so both services are expected to be registered by this point.
            if (_workoutSessionsService == null || _bleService == null)
            {
                _bleService = Mvx.Resolve<IBLEService>();
                _workoutSessionsService = Mvx.Resolve<IWorkoutSessionService>();
            }

            _bleService?.SetListener(this);

            // An unfinished active session is adopted instead of replaced. IsStarted becomes true,
            // so the StartWorkout call below does nothing. The pause state and the session model
            // come from the existing controller.
            if (_workoutSessionsService?.ActiveSessionController != null && !_workoutSessionsService.ActiveSessionController.IsFinished)
            {
                _session = _workoutSessionsService.ActiveSessionController;
                IsStarted = true;
                IsPaused = _session.IsPaused;
                _session.OnTimerTick += Timer_Elapsed;

                SessionModel = await _session.GetSessionModel();
            }

            StartWorkout();
        }

        public override void ScreenAppearing()
        {
            base.ScreenAppearing();

            foreach (var page in Pages)
            {
                page.ScreenAppearing();
            }
        }

        public override void ScreenDisappeared()
        {
            base.ScreenDisappeared();

            foreach (var page in Pages)
            {
                page.ScreenDisappeared();
            }
        }

        private void CreateTabsAndPages()
        {
            // Sets the backing field, so no change notification fires while the pages are rebuilt.
            _currentIndex = 0;

            Pages = new List<CardioTrackingBaseViewModel>();

            HeartRateViewModel = new CardioTrackingViewModel(
                new WeakReference(this),
                WorkoutDataManager,
                SettingsService);
            
            Pages.Add(HeartRateViewModel);

            if (!IsTrackRouteOn)
            {
                return;
            }

            // The map page exists only when route tracking was on at creation. Otherwise MapModel
            // stays null, and that null is what StartWorkout passes to the session service.
            MapModel = new CardioTrackingMapTabViewModel(
                new WeakReference(this),
                WorkoutDataManager,
                SettingsService);
            Pages.Add(MapModel);
        }

        /// <summary>
        /// Raises the notification even when the index is unchanged.
        /// </summary>
        private void SetCurrentIndex(int value)
        {
            _currentIndex = value;

            RaisePropertyChanged(() => CurrentIndex);
        }

        /// <summary>
        /// Runs the end-of-workout flow. An ended workout ignores it, and a workout that never
        /// started just closes the screen. Otherwise the alert chooses: positive saves and rates,
        /// negative discards, neutral keeps the workout running. Both ending choices clear all
        /// local notifications.
        /// </summary>
        protected override async Task Rate()
        {
            if (IsEnded)
            {
                return;
            }

            if (!IsStarted)
            {
                await NavigationService.Close(this);
                return;
            }

            var answer = await AlertDialogService.ShowEndWorkoutAlert();

            switch (answer)
            {
                case AlertAnswerType.Positive:
                    await EndWorkout();
                    _notificationService.CancelAllNotifications();
                    break;
                case AlertAnswerType.Negative:
                    EndWorkoutWithoutSaving();
                    _notificationService.CancelAllNotifications();
                    break;
                case AlertAnswerType.Neutral:
                    break;
            }
        }

        private async Task EndWorkout()
        {
            // The session is stopped and IsEnded is set before the rating screen opens, so a
            // second Rate call or a foreground return is ignored.
            StopWorkout();

            IsEnded = true;

            var ratingResults = await NavigationService.Navigate<RateWorkoutViewModel, AlbevanViewModelParameter, RateStateInfoResult>(new AlbevanViewModelParameter());

            // If the rating screen returns no result, the workout is stored with rating 0 and a
            // null comment.
            WorkoutDataManager.UpdateCardioUserWorkout(SessionModel.Id, (WorkoutRating)(ratingResults?.Rating ?? 0), ratingResults?.Comment);
            WorkoutDataManager.UpdateFinishedZoneWorkoutSession(SessionModel.Id);
            Messenger.Publish(new WorkoutIsCompleteMessage(this, WorkoutType.Cardio, SessionModel.Id));

            // The recap screen replaces this one only when TrainingCategoriesViewModel is on the
            // navigation stack. Otherwise the screen just closes.
            if (NavigationService.GetNavigationStack().Any(x => x == typeof(TrainingCategoriesViewModel)))
            {
                var workoutParams = new BaseWorkoutRecapViewModel.WorkoutParametrs
                {
                    UserWorkoutKey = SessionModel.Id,
                    ShowRepeatWorkout = false,
                    ShowFavoriteIcon = true,
                    ShowViewHistory = true,
                    Type = WorkoutType.Cardio,
                };
                await NavigationService.Replace<CardioTrackingTabViewModel, CardioWorkoutRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(workoutParams);
            }
            else
            {
                await NavigationService.Close(this);
            }
        }

        /// <summary>
        /// Removes the tick handler and shuts down the BLE link before the base class discards the
        /// workout.
        /// </summary>
        protected override void EndWorkoutWithoutSaving()
        {
            if (_session != null)
            {
                _session.OnTimerTick -= Timer_Elapsed;
            }

           _bleService?.StopHeartRateMonitoring();
           _bleService?.ClearListener();
           _bleService?.Disconnect();

            base.EndWorkoutWithoutSaving();
        }

        /// <summary>
        /// Looks for a connected device among the BLE service's known devices. With no service the
        /// result is false.
        /// </summary>
        private bool IsMonitorConnected()
        {
            var monitor = _bleService?.GetKnownDevices().Find(d => d.Status == DeviceStatus.Connected);
            return monitor != null;
        }

        /// <summary>
        /// Connects to the stored device only when one is saved and the service's current device is
        /// missing or not connected. For example, a device in the Connecting state still gets a new
        /// Connect call.
        /// </summary>
        private void TryToConnectToMonitor()
        {
            var model = _bleDeviceService.GetBleDevice();
            if (model != null && _bleService != null)
            {
                if (_bleService.ConnectedDevice == null || _bleService.ConnectedDevice.Status != DeviceStatus.Connected)
                {
                    _bleService.Connect(model);
                }
            }
        }

        /// <summary>
        /// Each session tick updates the heart-rate page's time and target-zone text. IsCompleted
        /// becomes true only once elapsed time is strictly greater than the planned duration. For
        /// example, with segments of 600 and 300 it stays false at 900 and becomes true at 901.
        /// Both values are compared directly, so they must use the same unit.
        /// </summary>
        private void Timer_Elapsed(object sender, TimerTickEventArgs e)
        {
            HeartRateViewModel.TimeElapsed = e.CurrentTime;
            HeartRateViewModel.UpdateTargetZoneDescription(e.BadHeartRate, SessionModel.WorkoutTemplate);

            if (HeartRateViewModel.TimeElapsed <= _workoutDuration)
                return;

            IsCompleted = true;
        }

        /// <summary>
        /// Runs at the end of Initialize and on each return to the foreground. A connected monitor
        /// restarts monitoring and re-arms disconnect handling. Otherwise the pairing screen opens
        /// once if pending, or a reconnect to the saved device is tried.
        /// </summary>
        private void ModelDisplayed()
        {
            if (IsEnded)
                return;
            
            _bleService?.SetListener(this);
            if (IsMonitorConnected())
            {
                _bleService?.StartHeartRateMonitoring();
                _shouldSendNotification = true;
            }
            else
            {
                if (_shouldPairAMonitor)
                {
                    GoToExternalDevicesPair();
                    _shouldPairAMonitor = false;
                    return;
                }


                TryToConnectToMonitor();
            }
        }

        /// <summary>
        /// Opens the pairing screen after a 200 ms delay. If the screen reports that the workout
        /// should be finished, the end-workout alert follows.
        /// </summary>
        private async Task GoToExternalDevicesPair()
        {
            await Task.Delay(200);
            var breakAction = await NavigationService.Navigate<ExternalDevicesPairViewModel, ExternalDevicesPairParameters, ExternalDevicesPairResults>(
                    new ExternalDevicesPairParameters());

            if (breakAction.State == CardioWorkoutState.ShouldBeFinished)
            {
                await Rate();
            }
        }

        #region Overrides from BaseViewModel

        /// <summary>
        /// A pending finish request runs the end-workout flow and is cleared afterwards. Otherwise
        /// the BLE state is refreshed as when the screen first appears.
        /// </summary>
        protected override async Task RunInForegroundMode()
        {
            _isInBackground = false;
            if (!_shouldFinishWorkout)
            {
                ModelDisplayed();
            }
            else
            {
                await Rate();
                _shouldFinishWorkout = false;
            }
        }

        #endregion

        /// <summary>
        /// Each read of this property creates a new command. The index comes from the view's page
        /// change.
        /// </summary>
        [JsonIgnore]
        public ICommand PageChangedCommand => new AlbevanCommand<int>(index => { CurrentIndex = index; });

        /// <summary>
        /// Guarded by IsStarted, so only the first call opens a session. It needs
        /// _workoutSessionsService to be resolved already. The tick handler is attached after the
        /// session is created.
        /// </summary>
        public override void StartWorkout()
        {
            if (!IsStarted)
            {
                IsStarted = true;
                _session = _workoutSessionsService.StartWorkoutSession(SessionModel, MapModel);
                _bleService?.StartHeartRateMonitoring();
                _session.OnTimerTick += Timer_Elapsed;
            }
        }

        /// <summary>
        /// The tick handler is removed first, so no tick reaches the pages after the session is
        /// finished. After that, BLE monitoring stops and the foreground service stops.
        /// </summary>
        public override void StopWorkout()
        {
            if (_session != null)
            {
                _session.OnTimerTick -= Timer_Elapsed;
            }

            _workoutSessionsService?.FinishWorkoutSession();

            _bleService?.StopHeartRateMonitoring();
            _bleService?.ClearListener();
            _bleService?.Disconnect();

            _workoutSessionsService?.StopServiceInForeground();
        }

        /// <summary>
        /// Acts only on a running, unpaused workout. Heart-rate monitoring stops along with the
        /// session timer.
        /// </summary>
        protected override void PauseWorkoutSession()
        {
            if (IsStarted && !IsPaused)
            {
                IsPaused = true;
                _bleService?.StopHeartRateMonitoring();
                _session?.Pause();
            }
        }
        
        /// <summary>
        /// With no connected device, the workout stays paused and the pairing screen opens instead.
        /// Otherwise it reconnects if needed, restarts monitoring, re-arms disconnect handling and
        /// resumes the timer.
        /// </summary>
        protected override void ResumeWorkoutSession()
        {
            if (IsStarted && IsPaused)
            {
                if (_bleService?.ConnectedDevice == null)
                {
                    GoToExternalDevicesPair();
                    return;
                }

                IsPaused = false;
                TryToConnectToMonitor();
                _bleService?.StartHeartRateMonitoring();
                _shouldSendNotification = true;
                _session?.Resume();
            }
        }
        
        /// <summary>
        /// A new command is created on each read. It opens the exercise settings screen with its
        /// menu disabled.
        /// </summary>
        public ICommand ShowSettings => new AlbevanCommand(
            () =>
            {
                var settingsParam = new ExerciseSettingsParametr { IsMenuDisabled = true };
                NavigationService.Navigate<ExerciseSettingsViewModel, ExerciseSettingsParametr>(settingsParam);
            });

        /// <summary>
        /// Mirrors the flag onto the heart-rate page, which must exist by the time the first tick
        /// arrives.
        /// </summary>
        public bool IsCompleted
        {
            get => _isCompleted;
            set
            {
                _isCompleted = value;
                RaisePropertyChanged(() => IsCompleted);
                HeartRateViewModel.IsCompleted = value;

            }
        }

        /// <summary>
        /// The back button always runs the end-workout flow and reports the press as handled.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            await Rate();
            return true;
        }

        #region BLE Listener

        public void OnDeviceDiscovered(DeviceModel device)
        {
        }

        /// <summary>
        /// Connected restarts monitoring and re-arms disconnect handling. Disconnecting tries to
        /// reconnect. The lost-device states are handled only while _shouldSendNotification is set.
        /// Then a started workout gets a notification if in the background, and a running one is
        /// paused. On iOS, or in the foreground, the pairing screen opens. On other platforms in
        /// the background, it waits for the next ModelDisplayed.
        /// </summary>
        public void OnDeviceStatusChanged(DeviceModel device)
        {
            switch (device.Status)
            {
                case DeviceStatus.Connected:
                    _bleService.StartHeartRateMonitoring();
                    _shouldSendNotification = true;
                    break;
                case DeviceStatus.Disconnecting:
                    TryToConnectToMonitor();
                    break;
                case DeviceStatus.Disconnected:
                case DeviceStatus.NotFound:
                case DeviceStatus.DisconnectedManual:
                    if (_shouldSendNotification)
                    {
                        if (IsStarted && _isInBackground)
                        {
                            SendDisconnectedNotification();
                        }

                        if (IsStarted && !IsPaused)
                        {
                            PauseWorkoutSession();
                        }

                        if (AppRes.Platform == PlatformType.iOS || !_isInBackground)
                        {
                            GoToExternalDevicesPair();
                        }
                        else
                        {
                            _shouldPairAMonitor = true;
                        }
                        _shouldSendNotification = false;
                    }
                    break;
                case DeviceStatus.Connecting:
                case DeviceStatus.PairedNotConnected:
                case DeviceStatus.NotSupported:
                case DeviceStatus.PairedNotFound:
                    break;
            }
        }

        /// <summary>
        /// Builds a high-priority notification whose launch action names CardioTrackingViewModel.
        /// Its parameter holds the template id, profile key and route flag. It reuses the id
        /// Initialize cancels.
        /// </summary>
        private void SendDisconnectedNotification()
        {
            var launchActionLocal = typeof(CardioTrackingViewModel).AssemblyQualifiedName;
            var launchParameter = new CardioTrackingLauncherParameter(
                SessionModel.WorkoutTemplate.Id,
                SessionModel.Profile.DBKey,
                IsTrackRouteOn);

            var workoutNotification = new LocalNotification
            {
                Id = "662072dd-daf5-457c-8584-0eb0ea1c9ff2".GetHashCode(),
                NotifyTime = DateTime.Now,
                Title = AppRes.Strings.DeviceDisconnectedNotificationTitle,
                Text = AppRes.Strings.DeviceDisconnectedNotificationContent,
                IsHighPriorityAndroid = true,
                LaunchAction = launchActionLocal,
                LauncherParameter = launchParameter,
            };

            _notificationService.Notify(workoutNotification);
        }

        /// <summary>
        /// Every page gets the same rate value, so the heart-rate and map pages stay in step.
        /// </summary>
        public void OnHeartRateUpdateRecived(HeartRateData details)
        {
            foreach (var page in Pages)
            {
                page.HeartRate = details.Rate;
            }
        }

        public void OnScanStatusChanged(bool isScanning)
        {
        }

        #endregion
    }
}
