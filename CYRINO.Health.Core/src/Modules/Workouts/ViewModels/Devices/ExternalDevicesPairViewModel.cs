/*
 * Backs a page that lists Bluetooth devices, lets the user connect or disconnect one, and closes
 * with a CardioWorkoutState for the workout that opened it. Run seeds the list from the device the
 * BLE service reports as connected and from the stored device, then starts a scan. The BLE service
 * calls back through IBLEListener, and those callbacks are moved onto the main thread before they
 * change AllDevices. Taps arrive through ItemClickCommand or a DeviceViewModelSelectedMessage, and
 * both go through ItemClick. The resulting status callbacks save or remove the stored device, and
 * a connection that follows a tap closes the page.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using System.Collections.ObjectModel;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Enums;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Resources;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices.Messages;
using MvvmCross.Platform.Core;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services;
using MvvmCross.Platform;
using CYRINO.Health.Core.Commands;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices
{
    [BottomNavigation(TabBarType.Training)]
    public class ExternalDevicesPairViewModel : AlbevanViewModelResult<ExternalDevicesPairViewModel.Parameters, ExternalDevicesPairViewModel.Results>,
        IBLEListener
    {
        private readonly IMvxMessenger _messenger;
        private readonly IBleDeviceService _bleDeviceService;
        private readonly IWorkoutSessionService _workoutService;
        public const string FinishWorkout = "FinishWorkout";
        private ObservableCollection<DeviceViewModel> _allDevices = new ObservableCollection<DeviceViewModel>();
        /// <summary>
        /// Set on every tap, before ItemClick checks the status, and cleared only when a Connected
        /// status arrives. While it is set, the next Connected status closes the page with
        /// CanBeContinued.
        /// </summary>
        private bool _isFromItemClick = false;

        private IBLEService _service;
        /// <summary>
        /// The service is resolved from the Mvx container on first use. This view model is
        /// registered as its listener once, when the service is first found. Until an IBLEService
        /// can be resolved, this returns null and tries again on each read.
        /// </summary>
        private IBLEService BLEService
        {
            get
            {
                if (_service == null && Mvx.TryResolve(out IBLEService bLEService))
                {
                    _service = bLEService;
                    _service?.SetListener(this);
                }

                return _service;
            }
        }

        /// <summary>
        /// Raised each time RefreshCommand runs, whether the scan is about to start or stop.
        /// </summary>
        public event EventHandler<MvxValueEventArgs<EventArgs>> ScanStarted;
        private bool _searching;
        /// <summary>
        /// The setter also raises PossibleActionText, because the button label is derived from this
        /// flag.
        /// </summary>
        public bool Searching
        {
            get { return _searching; }
            set
            {
                _searching = value;
                RaisePropertyChanged(() => Searching);
                RaisePropertyChanged(() => PossibleActionText);
            }
        }

        private bool _devicesNotFound;
        /// <summary>
        /// Set only by OnScanStatusChanged, so it reflects the last scan start or stop.
        /// </summary>
        public bool DevicesNotFound
        {
            get { return _devicesNotFound; }
            set
            {
                _devicesNotFound = value;
                RaisePropertyChanged(() => DevicesNotFound);
            }
        }
        /// <summary>
        /// Computed on every read as the first row whose status is Connected, and it raises no
        /// change notification. Return uses it to decide whether to prompt the user.
        /// </summary>
        public DeviceViewModel ConnectedDevice
        {
            get
            {
                return _allDevices.FirstOrDefault(d => d.DeviceStatus == DeviceStatus.Connected);
            }
        }

        public ObservableCollection<DeviceViewModel> AllDevices
        {
            get => _allDevices;
            set
            {
                _allDevices = value;
                RaisePropertyChanged(() => AllDevices);
            }
        }

        public string PossibleActionText
        {
            get
            {
                if (!Searching)
                {
                    return "Scan For Devices";
                }
                else
                {
                    return "Stop";
                }
            }
        }

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font =  FontType.System_Regular,
            Size = 17
        };

        public XStyle AnchoredButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = ColorSettings.PrimaryColor,
            Background_Pressed = ColorSettings.PrimaryPressedColor,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Font =  FontType.RobotoSlab_Light,
            Size = 34,
            LetterSpacing = 0.26f,
            LineHeight = 24
        };

        public XStyle Body1MidStyle { get; } = new XStyle
        {
            Text =  AppRes.ColorGuide.Gray5,
            Text_Pressed =  AppRes.ColorGuide.Gray5,
            Text_Disabled =  AppRes.ColorGuide.Gray5,
            Background =  AppRes.ColorGuide.Transparent,
            Background_Pressed =  AppRes.ColorGuide.Transparent,
            Background_Disabled =  AppRes.ColorGuide.Transparent,
            Font =  FontType.System_Regular,
            Size = 14
        };

        public XStyle Caption2Style { get; } = new XStyle
        {
            Text =  AppRes.ColorGuide.Gray5,
            Text_Pressed =  AppRes.ColorGuide.Gray5,
            Text_Disabled =  AppRes.ColorGuide.Gray5,
            Background =  AppRes.ColorGuide.Transparent,
            Background_Pressed =  AppRes.ColorGuide.Transparent,
            Background_Disabled =  AppRes.ColorGuide.Transparent,
            Font =  FontType.System_Regular,
            Size = 12
        };

        private ICommand _supportedDevicesCommand;
        public ICommand SupportedDevicesCommand => _supportedDevicesCommand ??
            (_supportedDevicesCommand = new AlbevanCommand(() => NavigationService.Navigate<SupportedDevicesViewModel, SupportedDevicesViewModel.Parameters, SupportedDevicesViewModel.Results>(new SupportedDevicesViewModel.Parameters())));

        private MvxCommand<DeviceViewModel> _disconnectCommand;
        /// <summary>
        /// The field backs ItemClickCommand, and the command passes the tapped row to ItemClick.
        /// </summary>
        public ICommand ItemClickCommand => _disconnectCommand ?? (_disconnectCommand = new MvxCommand<DeviceViewModel>(ItemClick));

        private MvxCommand _refreshCommand;
        /// <summary>
        /// Toggles scanning. See StartStopScaning.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxCommand(StartStopScaning));

        /// <summary>
        /// Kept so UnsubscribeFromMessages can release the subscription. Both places that close
        /// this page call it first.
        /// </summary>
        private readonly MvxSubscriptionToken _onDeviceSelectedSubscriptionToken;
        public ExternalDevicesPairViewModel(IMvxMessenger messenger, IBleDeviceService bleDeviceService, IWorkoutSessionService workoutService)
        {
            AnalyticsTitle = "External Devices";
            DisplayTitle = "External Devices";
            _messenger = messenger;
            _bleDeviceService = bleDeviceService;
            _workoutService = workoutService;
            _onDeviceSelectedSubscriptionToken = _messenger.Subscribe<DeviceViewModelSelectedMessage>(OnDeviceSelected);
        }

        /// <summary>
        /// Rows are matched with IsSameDevice. A matching row keeps its instance and only takes the
        /// incoming status, so a device discovered twice stays as one row. AllDevices is raised
        /// even after a status-only update, so bindings re-read the list.
        /// </summary>
        private void AddOrUpdateDevice(DeviceViewModel device)
        {
            if (AllDevices.Any(d => d.IsSameDevice(device)))
            {
                var existedDevice = AllDevices.FirstOrDefault(d => d.IsSameDevice(device));
                if (existedDevice != null)
                {
                    existedDevice.DeviceStatus = device.DeviceStatus;
                }
            }
            else
            {
                AllDevices.Add(device);
            }

            RaisePropertyChanged(() => AllDevices);
        }

        /// <summary>
        /// With bluetoothEnabled false, rows for the connected and stored devices are still added,
        /// but nothing connects and no scan starts, so Searching is left unchanged.
        /// </summary>
        public void Run(bool bluetoothEnabled = true)
        {
            var device = BLEService.ConnectedDevice;
            if (device != null)
            {
                var model = new DeviceViewModel(_messenger, device);
                this.AddOrUpdateDevice(model);
            }

            var bleModel = _bleDeviceService.GetBleDevice();
            if (bleModel != null)
            {
                var model = new DeviceViewModel(_messenger, bleModel);
                // The stored device is skipped when it is flagged ShouldNotConnect or is the
                // device already connected, so an active connection is not connected again.
                if (!bleModel.ShouldNotConnect && !model.IsSameDevice(device))
                {
                    this.AddOrUpdateDevice(model);
                    if (bluetoothEnabled)
                    {
                        BLEService.Connect(bleModel);
                    }
                }
            }

            if (bluetoothEnabled)
            {
                BLEService.ScanForDevices();
                // Set before the service reports anything. OnScanStatusChanged later overwrites it
                // with the service's real scan state.
                Searching = true;
            }

            RaisePropertyChanged(() => AllDevices);
        }

        /// <summary>
        /// Rows publish this message, and it is handled exactly like a list tap.
        /// </summary>
        private void OnDeviceSelected(DeviceViewModelSelectedMessage message)
        {
            ItemClick(message.Model);
        }

        /// <summary>
        /// A Connected row is disconnected and the stored device is forgotten. Idle or not-found
        /// rows are connected. Rows that are connecting, disconnecting or unsupported are ignored.
        /// </summary>
        private void ItemClick(DeviceViewModel device)
        {
            _isFromItemClick = true;
            switch (device.DeviceStatus)
            {
                case DeviceStatus.Connected:
                    DisconnectAndRemove(device);
                    break;
                case DeviceStatus.Disconnected:
                case DeviceStatus.PairedNotConnected:
                case DeviceStatus.NotFound:
                case DeviceStatus.PairedNotFound:
                case DeviceStatus.DisconnectedManual:
                    Connect(device);
                    break;
                case DeviceStatus.Connecting:
                case DeviceStatus.Disconnecting:
                case DeviceStatus.NotSupported:
                default:
                    return;
            }
        }

        /// <summary>
        /// Each run first deletes the stored device and raises ScanStarted. While a scan is
        /// running, it only asks the service to stop, and Searching changes when
        /// OnScanStatusChanged reports it. Otherwise it clears the list and calls Run again.
        /// </summary>
        private void StartStopScaning()
        {
            _bleDeviceService.DeleteBleDevice();
            ScanStarted?.Raise(this, EventArgs.Empty);
            if (Searching)
            {
                BLEService.StopScanning();
            }
            else
            {
                AllDevices.Clear();
                Run();
            }
        }

        private void Connect(DeviceViewModel device)
        {
            // The row is marked Connecting before the call, so a second tap falls into ItemClick's
            // ignored cases.
            device.DeviceStatus = DeviceStatus.Connecting;
            BLEService.Connect(device.Device);
        }

        private void DisconnectAndRemove(DeviceViewModel device)
        {
            // Disconnecting likewise blocks further taps until the status callback arrives.
            device.DeviceStatus = DeviceStatus.Disconnecting;
            BLEService.Disconnect();
            _bleDeviceService.DeleteBleDevice();
        }

        /// <summary>
        /// Drops the connection without touching row statuses or the stored device.
        /// </summary>
        public void Disconnect()
        {
            BLEService.Disconnect();
        }

        /// <summary>
        /// A null device is ignored. Otherwise the row is built and merged on the main thread.
        /// </summary>
        public void OnDeviceDiscovered(DeviceModel device)
        {
            if (device == null)
            {
                return;
            }

            InvokeOnMainThread(() =>
            {
                var model = new DeviceViewModel(_messenger, device);
                this.AddOrUpdateDevice(model);
            });
        }

        /// <summary>
        /// A status for a device that has no row is logged and dropped. Otherwise the new status is
        /// copied onto the row before the follow-up for that status runs.
        /// </summary>
        private void DeviceStatusChanged(DeviceModel device)
        {
            var deviceViewModel = AllDevices.FirstOrDefault(d => d.IsSameDevice(device));

            if (deviceViewModel == null)
            {
                Logger.Warn("Status changed for device that we do not know about.", LogLevel.High);
                return;
            }

            deviceViewModel.DeviceStatus = device.Status;
            switch (device.Status)
            {
                case DeviceStatus.Connected:
                    // The new device becomes the stored one, and any other row still shown as
                    // PairedNotConnected is changed to Disconnected.
                    _bleDeviceService.SaveBleDevice(device);
                    foreach (var pairedDeviceViewModel in AllDevices)
                    {
                        if (pairedDeviceViewModel.DeviceStatus == DeviceStatus.PairedNotConnected)
                        {
                            pairedDeviceViewModel.DeviceStatus = DeviceStatus.Disconnected;
                        }
                    }

                    // The listener and message subscription are released before Close, so no later
                    // callback or tap reaches the closed page.
                    if (_isFromItemClick)
                    {
                        _isFromItemClick = false;
                        BLEService.ClearListener();
                        UnsubscribeFromMessages();
                        NavigationService.Close(this, new Results(CardioWorkoutState.CanBeContinued));
                    }

                    break;
                // If the dropped device is the stored one, its row shows PairedNotFound instead of
                // Disconnected. In every case the stored record is removed afterwards.
                case DeviceStatus.Disconnected:
                    var device1 = _bleDeviceService.GetBleDevice();
                    if (device1 != null)
                    {
                        if (deviceViewModel.IsSameDevice(device1))
                        {
                            deviceViewModel.DeviceStatus = DeviceStatus.PairedNotFound;
                        }
                    }

                    _bleDeviceService.RemoveBleDevice();
                    break;
                // The status was already copied onto the row above. AddOrUpdateDevice finds that
                // same row and raises the AllDevices notification.
                case DeviceStatus.DisconnectedManual:
                    deviceViewModel.DeviceStatus = DeviceStatus.DisconnectedManual;
                    AddOrUpdateDevice(deviceViewModel);
                    break;
            }
        }

        /// <summary>
        /// Status changes are handled on the main thread because they change bound rows and may
        /// navigate.
        /// </summary>
        public void OnDeviceStatusChanged(DeviceModel device)
        {
            InvokeOnMainThread(() => { DeviceStatusChanged(device); });
        }

        /// <summary>
        /// Heart-rate data is not used on this page.
        /// </summary>
        public void OnHeartRateUpdateRecived(HeartRateData details)
        {
        }

        /// <summary>
        /// Starting a scan clears DevicesNotFound. When a scan ends, the flag is true only if the
        /// list is empty: zero rows gives true, one or more gives false.
        /// </summary>
        public void OnScanStatusChanged(bool isScanning)
        {
            InvokeOnMainThread(() =>
            {
                Searching = isScanning;
                if (isScanning)
                {
                    DevicesNotFound = false;
                }
                else
                {
                    DevicesNotFound = AllDevices.Count < 1;
                }
            });
        }

        public void StopScan()
        {
            BLEService?.StopScanning();
        }

        /// <summary>
        /// Always reports the back press as handled and leaves the decision about closing to
        /// Return.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            await Return();
            return true;
        }
        
        /// <summary>
        /// Leaving a running, unfinished workout with no connected monitor asks the user to end it
        /// or scan again; a running, unfinished workout with a connected monitor closes with
        /// CanBeContinued, and any other case closes with ShouldBeFinished.
        /// </summary>
        public async Task Return()
        {
            // A running workout needs a session controller that is not finished. A null service or
            // controller counts as not running.
            var isWorkoutRunning = _workoutService?.ActiveSessionController != null
                && !_workoutService.ActiveSessionController.IsFinished;
            var returnValue = isWorkoutRunning
                ? CardioWorkoutState.CanBeContinued
                : CardioWorkoutState.ShouldBeFinished;
            
            if (isWorkoutRunning && ConnectedDevice == null)
            {
                var remainWorkout = await AlertDialogService.ShowConfirmationDialog(
                    AppRes.Strings.TryScanAgainOrFinish,
                    AppRes.Strings.TryScanAgainOrFinish, 
                    AppRes.Strings.EndWorkout, 
                    AppRes.Strings.ScanAgain);

                if (!remainWorkout)
                {
                    // StartStopScaning toggles, so if a scan is still running this stops it
                    // instead of rescanning. In both cases the page stays open.
                    StartStopScaning();
                    return;
                }

                returnValue = CardioWorkoutState.ShouldBeFinished;
            }

            UnsubscribeFromMessages();

            await NavigationService.Close(this, new Results(returnValue));
        }


        private void UnsubscribeFromMessages()
        {
            if (_onDeviceSelectedSubscriptionToken != null)
            {
                _messenger.Unsubscribe<DeviceViewModelSelectedMessage>(_onDeviceSelectedSubscriptionToken);
            }
        }

        public class Parameters : AlbevanViewModelParameter { }

        /// <summary>
        /// Carries the state of the workout back to the page that opened this one.
        /// </summary>
        public class Results
        {
            public Results(CardioWorkoutState state)
            {
                State = state;
            }

            public CardioWorkoutState State { get; private set; }
        }
    }
}
