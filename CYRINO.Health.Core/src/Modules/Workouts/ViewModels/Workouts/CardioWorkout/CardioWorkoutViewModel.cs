/*
 * Shows the details of one cardio zone workout, lets the user pick a zone profile and pair a heart
 * rate monitor, and starts tracking once both are in place. Initialize loads the workout template,
 * downloading the data dictionary first if it is missing, then fills the display properties, tries
 * to reconnect the last used BLE device and registers this view model as the BLE listener. BLE
 * callbacks and messenger messages about zone profile selection and deletion update
 * ExternalDeviceItemViewModel and SelectZoneProfileViewModel, then raise CanStartWorkout. Reading
 * CanStartWorkout also refreshes the step colors and the paired flag. The messenger subscriptions
 * made in the constructor are dropped on back press or when loading fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    /// <summary>
    /// Implements IBLEListener so that the BLE service, once StartListening or CheckDevice hands it
    /// this instance, reports device status and scan state back here.
    /// </summary>
    [BottomNavigation(TabBarType.Training)]
    public class CardioWorkoutViewModel : CardioWorkoutWithoutHRViewModel, IBLEListener {
        /// <summary>
        /// Filled lazily by BLEService and left null when no IBLEService is registered.
        /// </summary>
        private IBLEService _deviceService;
        private ZoneWorkoutTemplateModel _exercise;
        private string _duration;
        private string _zoneDescription;
        /// <summary>
        /// Comes from the last used profile in Initialize, is replaced by OnProfileSelected and is
        /// cleared by OnProfileDeleted when that profile is deleted; StartWorkoutCommand reads its
        /// DBKey.
        /// </summary>
        private MetabolicProfileModel _selectedZoneProfile;
        private List<DBZoneWorkoutSegment> _workoutIntervals;
        private bool _isFreeflow;
        private readonly IBleDeviceService _bleDeviceService;

        public ExternalDeviceItemViewModel ExternalDeviceItemViewModel { get; set; }

        public SelectZoneProfileViewModel SelectZoneProfileViewModel { get; set; }
        
        /// <summary>
        /// The tokens are held in fields because MvvmCross keeps a subscription alive only while
        /// its token is referenced, and UnsubscribeFromMessages needs them to remove the handlers.
        /// </summary>
        private readonly MvxSubscriptionToken _zoneProfileSelectedSubscriptionToken;
        private readonly MvxSubscriptionToken _zoneProfileDeletedSubscriptionToken;
        
        public List<ITagViewModel> Tags { get; private set; }

        /// <summary>
        /// Subscribes to profile messages at construction, before Initialize runs, so a selection
        /// made elsewhere can reach this instance at any point in its life.
        /// </summary>
        public CardioWorkoutViewModel(IMvxMessenger messenger, IGPSChecker gpsChecker, IWorkoutDataManager dataManager, ISettingsService settingsService, IBleDeviceService bleDeviceService) : base(messenger, gpsChecker, dataManager, settingsService)
        {
            _bleDeviceService = bleDeviceService;
            _isWithoutHR = false;
            Tags = new List<ITagViewModel>();

            _zoneProfileSelectedSubscriptionToken = _messenger.Subscribe<ZoneProfileSelectedMessage>(OnProfileSelected);
            _zoneProfileDeletedSubscriptionToken = _messenger.Subscribe<ZoneProfileDeletedMessage>(OnProfileDeleted);
            // Production builds get the real device item view model and every other configuration
            // gets the mock.
            if(AppSettings.AppConfiguration == Configurations.Prod) ExternalDeviceItemViewModel = new ExternalDeviceItemViewModel();
            else ExternalDeviceItemViewModel = new ExternalDeviceItemViewModelMock();
            SelectZoneProfileViewModel = new SelectZoneProfileViewModel();
            DisplayTitle = "Workout Details";
        }

        /// <summary>
        /// Blocks the UI while it loads, and the finally block clears the loader on every exit
        /// path, including the early close on failure.
        /// </summary>
        public override async Task Initialize() {
            _id = Parameter.Id;

            // Takes the parameter's activity type only when it matches a defined
            // WorkoutSessionType member; otherwise _initialActivityType is left as it was.
            if (Enum.IsDefined(typeof(WorkoutSessionType), Parameter.ActivityType)) _initialActivityType = (WorkoutSessionType?) Parameter.ActivityType;
            try
            {
                ShowBlockingLoader = true;
                // Downloads when the training data was never loaded or the template for this id is
                // not found locally.
                var needsReload = WorkoutDataManager.GetTrainingDataStateInfo() == TrainingDataStateInfo.NotLoaded;
                var zoneWorkoutTemplate = WorkoutDataManager.GetZoneWorkoutTemplate(_id);
                if (needsReload || zoneWorkoutTemplate == null) {
                    var isReloaded = await WorkoutDataManager.DownloadDataDictionaryAsync();
                    if (isReloaded) {
                        zoneWorkoutTemplate = WorkoutDataManager.GetZoneWorkoutTemplate(_id);
                    }
                    // If the template is still missing after the download attempt, the user sees
                    // an error dialog and the screen closes. Unsubscribing first stops the profile
                    // handlers from firing on a closed view model.
                    if (zoneWorkoutTemplate == null) {
                        await AlertDialogService.ShowOkDialog(ErrorGettingDataDialog.Title, ErrorGettingDataDialog.Message, ErrorGettingDataDialog.PositiveText);
                        UnsubscribeFromMessages();
                        await NavigationService.Close(this);
                        return;
                    }
                }

                _selectedZoneProfile = WorkoutDataManager.GetLastUsedMetabolicProfile();
                IsFreeflow = zoneWorkoutTemplate.ZoneWorkout.IsFreeflow;
                IsTrackRouteOn = SettingsService.IsTrackRoute;

                var zoneworkout = new ZoneWorkoutModel(zoneWorkoutTemplate.ZoneWorkout);
                Exercise = new ZoneWorkoutTemplateModel(zoneWorkoutTemplate, zoneworkout.DBKey, zoneworkout.Type);
                CYRINO.Mobile.Util.Analytics.TrackView($"Workouts: Cardio: [{Exercise.Name}]", null);

                Duration = zoneWorkoutTemplate.WorkoutName;
                // Freeflow workouts show the unlimited label. Otherwise the template Duration is
                // divided by 60, so a Duration of 1800 shows "30 min".
                ZoneDescription = IsFreeflow ? AppRes.Strings.Unlimited : $"{zoneWorkoutTemplate.Duration / 60} min";
                Description = zoneWorkoutTemplate.ZoneWorkout.Description;
                WorkoutIntervals = WorkoutDataManager.GetZoneWorkoutTemplate(_id).Segments;
                var lastProfile = WorkoutDataManager.GetLastUsedMetabolicProfile();
                // Only an existing last used profile fills the zone name, and CanStartWorkout is
                // raised so the start button and step colors reflect it.
                if(lastProfile != null){
                    SelectZoneProfileViewModel.ZoneName = lastProfile.AssessmentType;
                    RaisePropertyChanged(() => CanStartWorkout);
                }
                IsFavorited = zoneWorkoutTemplate.IsFavorite;
                SetTags();
                // Pairing runs before StartListening, and CheckDevice can register the listener
                // again later.
                TryToPairLastUsedDevice();
                SetInitialActivityType();
                StartListening();
            }
            finally
            {
                ShowBlockingLoader = false;
            }
        }

        public ZoneWorkoutTemplateModel Exercise {
            get => _exercise;
            set => SetProperty(ref _exercise, value);
        }

        public string Duration {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        public string ZoneDescription {
            get => _zoneDescription;
            set => SetProperty(ref _zoneDescription, value);
        }

        public string IntervalsTitle => "Intervals";

        public string Step => "Step {0}";

        public string ZoneProfileTitle => "Zone Profile";

        public string GeneralSettings => "Additional CYRINO Connect Settings";

        public int IntervalCount => WorkoutIntervals.Count;

        public List<DBZoneWorkoutSegment> WorkoutIntervals
        {
            get => _workoutIntervals;
            set
            {
                // Raising IntervalCount here keeps the count binding in step, because
                // IntervalCount is computed from this list.
                SetProperty(ref _workoutIntervals, value);
                RaisePropertyChanged(() => IntervalCount);
            }
        }

        public bool IsFreeflow
        {
            get => _isFreeflow;
            set => SetProperty(ref _isFreeflow, value);
        }

        /// <summary>
        /// Retries resolution on each access while the service is still null. Every caller guards
        /// against null, either with the null-conditional operator or, in ExternalDevicesCommand,
        /// with an explicit check.
        /// </summary>
        private IBLEService BLEService
        {
            get
            {
                if (_deviceService == null) Mvx.TryResolve(out _deviceService);
                return _deviceService;
            }
        }

        /// <summary>
        /// Falls back to the instruction text while no profile is chosen.
        /// </summary>
        public string SelectedZoneProfileName => _selectedZoneProfile == null ? AppRes.Strings.SelectMetabolicProfileInstruction : _selectedZoneProfile.AssessmentType;

        /// <summary>
        /// Reading this property raises change notifications for both step colors and
        /// ExternalDevicePaired, so code elsewhere only raises CanStartWorkout to refresh all four
        /// bindings. Starting requires a selected zone profile and a paired device.
        /// </summary>
        public bool CanStartWorkout
        {
            get
            {
                RaisePropertyChanged(() => Step1Color);
                RaisePropertyChanged(() => Step2Color);
                RaisePropertyChanged(() => ExternalDevicePaired);
                return SelectZoneProfileViewModel.IsSelected && ExternalDevicePaired;
            }
        }

        /// <summary>
        /// A device counts as paired only when the item is not in its pairing state and the BLE
        /// service reports a connected device. A device that is still connecting therefore reads as
        /// not paired.
        /// </summary>
        public bool ExternalDevicePaired => !ExternalDeviceItemViewModel.IsPairing && (BLEService?.ConnectedDevice != null);

        public ICommand ExternalDevicesCommand => new AlbevanCommand(() =>
        {
            // A null BLEService means no BLE support is registered, so a toast is shown instead of
            // opening the pairing screen.
            if (BLEService == null)
            {
                Mvx.Resolve<IToastHelper>().ShowMessage("Sorry, but you can't start workouts for Android version less that 4.3", ToastType.Default);
                return;
            }

            NavigationService.Navigate<ExternalDevicesPairViewModel, ExternalDevicesPairViewModel.Parameters, ExternalDevicesPairViewModel.Results>(new ExternalDevicesPairViewModel.Parameters());
        });

        public ICommand GeneralSettingsCommand => new AlbevanCommand(() =>
        {
            var parameters = new ExerciseSettingsViewModel.ExerciseSettingsParametr
            {
                IsMenuDisabled = false
            };

             NavigationService.Navigate<ExerciseSettingsViewModel, ExerciseSettingsViewModel.ExerciseSettingsParametr>(parameters);
        });

        public ICommand SelectZoneProfileCommand => new AlbevanCommand(() =>
        {
            NavigationService.Navigate<ZoneProfilesOverviewViewModel>();
        });

        /// <summary>
        /// Uses Replace, so the tracking screen takes this screen's place in navigation, and then
        /// announces the start with this workout's id. It reads _selectedZoneProfile.DBKey, so a
        /// profile has to be selected before it runs.
        /// </summary>
        public override ICommand StartWorkoutCommand => new AlbevanCommand(() =>
        {
            AnalyticsEx.TrackAction($"Start: [{Exercise.Name}]", AnalyticsTitle);

            var parameters = new CardioTrackingLauncherParameter
            {
                WorkoutId = _id,
                ProfileDbKey = _selectedZoneProfile.DBKey,
                IsTrackRouteOn = IsTrackRouteOn
            };

            NavigationService.Replace<CardioWorkoutViewModel, CardioTrackingTabViewModel, CardioTrackingLauncherParameter>(parameters);
            _messenger.Publish(new CardioWorkoutIsStartedMessage(this, _id));
        });

        public void StartListening() => BLEService?.SetListener(this);

        /// <summary>
        /// Replaces the whole list rather than changing it in place, which is why Tags is raised
        /// afterwards.
        /// </summary>
        private void SetTags()
        {
            Tags = new List<ITagViewModel>()
            {
                new TagTemplateViewModel(AppRes.Strings.WorkoutFocus.ToLower(),
                    AppRes.ColorGuide.FocusTagBg),
                new TagTemplateViewModel(WorkoutType.Cardio.ToString(),
                    AppRes.ColorGuide.CategoryTagBg),
            };
            
            RaisePropertyChanged(() => Tags);
        }

        /// <summary>
        /// Registers the listener again and syncs the device item with the current connection. A
        /// connected device shows its name and no connection shows the pairing prompt; either way
        /// the item ends up out of the pairing state.
        /// </summary>
        public void CheckDevice() {
            BLEService?.SetListener(this);
            if (BLEService?.ConnectedDevice != null) {
                ExternalDeviceItemViewModel.IsPairing = false;
                ExternalDeviceItemViewModel.DeviceName = BLEService?.ConnectedDevice.Name;
            }
            else {
                ExternalDeviceItemViewModel.IsPairing = false;
                ExternalDeviceItemViewModel.DeviceName = AppRes.Strings.PairAHeartRateMonitor;
            }
            RaisePropertyChanged(() => CanStartWorkout);
        }

        /// <summary>
        /// Handles three cases. With no live connection but a stored device, it shows that device's
        /// name in the pairing state and starts connecting. With a live connection, it shows the
        /// connected name. With neither, it shows the pairing prompt.
        /// </summary>
        private void TryToPairLastUsedDevice()
        {
            var bleDevice = _bleDeviceService.GetBleDevice();
            if(BLEService?.ConnectedDevice == null && bleDevice != null)
            {
                ExternalDeviceItemViewModel.IsPairing = true;
                ExternalDeviceItemViewModel.DeviceName = bleDevice.Name;
                BLEService?.Connect(bleDevice);
            }
            else if(BLEService?.ConnectedDevice != null)
            {
                ExternalDeviceItemViewModel.IsPairing = false;
                ExternalDeviceItemViewModel.DeviceName = BLEService?.ConnectedDevice.Name;
            }
            else
            {
                ExternalDeviceItemViewModel.IsPairing = false;
                ExternalDeviceItemViewModel.DeviceName = AppRes.Strings.PairAHeartRateMonitor;
            }
            RaisePropertyChanged(() => CanStartWorkout);
        }

		/// <summary>
		/// Analytics records only the change from not favorited to favorited. The new state is then
		/// saved and broadcast with the Cardio type and this id.
		/// </summary>
		protected override void UpdateFavorite()
        {
            if (!IsFavorited) AnalyticsEx.TrackAction($"Favorite: [{Exercise.Name}]", AnalyticsTitle);

            IsFavorited = !IsFavorited;
            WorkoutDataManager.FavoriteZoneWorkoutTemplate(_id, IsFavorited);
            _messenger.Publish(new WorkoutFavoriteStatusUpdatedMessage(this, WorkoutType.Cardio, _id, IsFavorited));
        }

        /// <summary>
        /// Looks the profile up by the message key, updates its usage date and shows its assessment
        /// type as the selected zone name.
        /// </summary>
        private void OnProfileSelected(ZoneProfileSelectedMessage message)
        {
            _selectedZoneProfile = WorkoutDataManager.GetMetabolicProfile(message.Key);
            WorkoutDataManager.UpdateMetabolicProfileUsageDate(_selectedZoneProfile);
            SelectZoneProfileViewModel.ZoneName = _selectedZoneProfile.AssessmentType;
            RaisePropertyChanged(() => this.SelectZoneProfileViewModel);
            RaisePropertyChanged(() => CanStartWorkout);
        }

        private void OnProfileDeleted(ZoneProfileDeletedMessage message)
        {
            // Ignores deletions of any profile other than the one currently selected, and any
            // deletion when none is selected.
            if (_selectedZoneProfile == null || message.Key != _selectedZoneProfile.DBKey) return;

            _selectedZoneProfile = null;
            SelectZoneProfileViewModel.ZoneName = string.Empty;
            RaisePropertyChanged(() => this.SelectZoneProfileViewModel);
            RaisePropertyChanged(() => CanStartWorkout);
        }

        /// <summary>
        /// Discovery events need no handling on this screen.
        /// </summary>
        public void OnDeviceDiscovered(DeviceModel device)
        {
        }

        /// <summary>
        /// Updates the bound state on the main thread. Connected and disconnected states change the
        /// label and raise CanStartWorkout. Connecting only sets the pairing flag, which makes
        /// ExternalDevicePaired false, but it raises nothing.
        /// </summary>
        public void OnDeviceStatusChanged(DeviceModel device)
        {
            InvokeOnMainThread(() =>
            {
                switch (device.Status)
                {
                    case DeviceStatus.Connected:
                        ExternalDeviceItemViewModel.IsPairing = false;
                        ExternalDeviceItemViewModel.DeviceName = device.Name;
                        RaisePropertyChanged(() => CanStartWorkout);
                        break;
                    case DeviceStatus.Disconnected:
                    case DeviceStatus.DisconnectedManual:
                        ExternalDeviceItemViewModel.IsPairing = false;
                        ExternalDeviceItemViewModel.DeviceName = AppRes.Strings.PairAHeartRateMonitor;
                        RaisePropertyChanged(() => CanStartWorkout);
                        break;
                    case DeviceStatus.Disconnecting:
                        ExternalDeviceItemViewModel.IsPairing = false;
                        break;
                    case DeviceStatus.Connecting:
                        ExternalDeviceItemViewModel.IsPairing = true;
                        break;
                    default:
                        ExternalDeviceItemViewModel.IsPairing = false;
                        break;
                }
            });
        }

        /// <summary>
        /// Heart rate readings are not used on this screen.
        /// </summary>
        public void OnHeartRateUpdateRecived(HeartRateData details)
        {
        }

        /// <summary>
        /// Once a scan ends, the label settles on either the connected device's name or the pairing
        /// prompt. CanStartWorkout is raised whether or not scanning is still running.
        /// </summary>
        public void OnScanStatusChanged(bool isScanning) {
            InvokeOnMainThread(() => {
                if (!isScanning) {
                    if (BLEService?.ConnectedDevice == null) {
                        ExternalDeviceItemViewModel.IsPairing = false;
                        ExternalDeviceItemViewModel.DeviceName = AppRes.Strings.PairAHeartRateMonitor;
                    } else {
                        ExternalDeviceItemViewModel.IsPairing = false;
                        ExternalDeviceItemViewModel.DeviceName = BLEService?.ConnectedDevice.Name;
                    }
                }
                RaisePropertyChanged(() => CanStartWorkout);
            });
        }

        /// <summary>
        /// Drops the messenger subscriptions before leaving, so profile messages stop reaching this
        /// view model after it closes.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            UnsubscribeFromMessages();
            return base.OnBackPressed();
        }

        private void UnsubscribeFromMessages()
        {
            if(_zoneProfileSelectedSubscriptionToken != null) _messenger.Unsubscribe<ZoneProfileSelectedMessage>(_zoneProfileSelectedSubscriptionToken);
            if(_zoneProfileDeletedSubscriptionToken != null) _messenger.Unsubscribe<ZoneProfileDeletedMessage>(_zoneProfileDeletedSubscriptionToken);
        }

        /// <summary>
        /// Step 1 (pairing) is drawn black until a device is paired and gray after that.
        /// </summary>
        public XColor Step1Color => ExternalDevicePaired ? AppRes.ColorGuide.Gray12 : AppRes.ColorGuide.Black;

        /// <summary>
        /// Step 2 (profile selection) is black only when the device is paired and no profile is
        /// selected yet. Before pairing and after selection it is gray, so the highlight moves from
        /// step 1 to step 2 as each is done.
        /// </summary>
        public XColor Step2Color =>  ExternalDevicePaired && !SelectZoneProfileViewModel.IsSelected ? AppRes.ColorGuide.Black : AppRes.ColorGuide.Gray12;
    }
}
