/*
 * Handles Bluetooth LE heart-rate sensors: it scans for devices, connects over GATT, finds the
 * heart-rate measurement characteristic, and subscribes to its notifications. All events go to the
 * single IBLEListener. A scan uses the legacy callback or, from API 21, the Lollipop scanner, and
 * each scan has a background watchdog that ends it after about ten seconds. A connection runs in
 * this order: ConnectToDevice, then the GattCallback connected state, then service discovery. Only
 * when OnServicesDiscovered finds the characteristic is Connected reported, and only then can
 * SubscribeForHeartRateUpdate work. Caller methods, the watchdog task and GATT callbacks on other
 * threads all read and write the shared fields _connectedDevice, _deviceToConnect,
 * _manualDisconnect and the scan flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Mobile.Util;
using Java.Lang;
using Java.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    public class BluetoothLEManager : Java.Lang.Object, IBLEManager
    {
        #region UUID

        /// <summary>
        /// This is the standard Bluetooth Heart Rate Measurement characteristic UUID. It is
        /// compared as a lowercase string against Uuid.ToString().
        /// </summary>
        public static string HEART_RATE_MEASUREMENT { get; } = "00002a37-0000-1000-8000-00805f9b34fb";

        #endregion

        #region Fields

        /// <summary>
        /// Set just before this class asks a GATT to disconnect. The next Disconnected callback
        /// reads it to pick DisconnectedManual, then resets it.
        /// </summary>
        private bool _manualDisconnect;

        /// <summary>
        /// Set to true by the watchdog when it starts, and cleared by StopScanningForDevices. If it
        /// is still true at timeout, the watchdog stops the scan itself.
        /// </summary>
        private bool _needToStopScanning;

        /// <summary>
        /// Counts the scans begun, so a watchdog left from an earlier scan leaves a newer one alone.
        /// </summary>
        private int _scanNumber;

        protected IBLEListener _eventsListener;

        protected BluetoothManager _manager;

        protected BluetoothAdapter _adapter;

        protected GattCallback _gattCallback;

        protected ScanCallback _leScanCallback;

        protected ScanCallbackLollipop _leScanCallbackLollipop;

        protected IDiscoveredDevices _discoveredDevices;

        protected BluetoothGattCharacteristic _heartRateCharacteristic;

        /// <summary>
        /// The device and its GATT for the current connection. Both are null when nothing is
        /// connected; the struct default also gives null for both.
        /// </summary>
        protected KeyValuePair<BluetoothDevice, BluetoothGatt> _connectedDevice;

        /// <summary>
        /// The device asked for by the last connect call. It stays set until the connection
        /// succeeds, fails or is manually dropped, and the watchdog reports NotFound for it on
        /// timeout.
        /// </summary>
        protected DeviceModel _deviceToConnect;

        protected bool _isScanning;

        /// <summary>
        /// In milliseconds. The watchdog polls every 500 ms, so a scan runs for roughly 10.5
        /// seconds at most.
        /// </summary>
        protected const int _scanTimeout = 10000;

        #endregion

        #region Singleton

        static BluetoothLEManager _current;

        public static BluetoothLEManager Current
        {
            get
            {
                return _current;
            }
        }

        /// <summary>
        /// The single instance is built once, when the type is first used, and it reads the default
        /// adapter at that moment.
        /// </summary>
        static BluetoothLEManager()
        {
            _current = new BluetoothLEManager();
        }

        /// <summary>
        /// Builds a new model each time, so changing its Status never affects the scan results it
        /// came from. Devices not found through a scan get RSSI 0.
        /// </summary>
        protected static DeviceModel ToDevice(BluetoothDevice btDevice, int rssi = 0)
        {
            return new DeviceModel
            {
                Address = btDevice.Address,
                Name = btDevice.Name,
                Rssi = rssi
            };
        }

        protected BluetoothLEManager()
        {
            Context context = global::Android.App.Application.Context;
            _adapter = BluetoothAdapter.DefaultAdapter;

            _leScanCallback = new ScanCallback();
            _discoveredDevices = _leScanCallback;

            // From API 21 the known-devices list comes from the Lollipop callback. Below that it
            // comes from the legacy callback, matching the scanner that BeginScanningForDevices
            // uses.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                _leScanCallbackLollipop = new ScanCallbackLollipop();
                _discoveredDevices = _leScanCallbackLollipop;
            }

            _gattCallback = new GattCallback(this);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns every device seen by the current scan callback. The connected device is marked
        /// Connected, and it is appended if the scan never saw it, so it always appears while
        /// connected. Before any scan the list is empty or holds only the connected device.
        /// </summary>
        public List<DeviceModel> GetKnownDevices()
        {
            List<DeviceModel> result = new List<DeviceModel>();

            if (_discoveredDevices != null)
            {
                foreach (BluetoothDevice btDevice in _discoveredDevices.DiscoveredDevices)
                {
                    DeviceModel device = ToDevice(btDevice);
                    result.Add(device);
                }

                // Matching goes through BleHelper.IsSameDevices, not reference equality, because
                // the scan gives different BluetoothDevice objects for the same radio.
                if (_connectedDevice.Key != null)
                {
                    DeviceModel connectedDevice = result.Find((DeviceModel d) => { return BleHelper.IsSameDevices(_connectedDevice.Key, d); });
                    if (connectedDevice != null)
                    {
                        connectedDevice.Status = DeviceStatus.Connected;
                    }
                    else
                    {
                        DeviceModel device = ToDevice(_connectedDevice.Key);
                        device.Status = DeviceStatus.Connected;

                        result.Add(device);
                    }
                }
            }

            return result;
        }

        public void SetEventsListener(IBLEListener listener)
        {
            _eventsListener = listener;
        }

        /// <summary>
        /// If the adapter is missing or turned off, nothing happens and no scan status event is
        /// raised.
        /// </summary>
        public void StartScanningForDevices()
        {
            if (_adapter != null && _adapter.IsEnabled)
            {
                BeginScanningForDevices((BluetoothDevice bleDevice, int rssi) =>
                {
                    if (_eventsListener != null)
                    {
                        _eventsListener.OnDeviceDiscovered(ToDevice(bleDevice, rssi));
                    }
                });
            }
        }

        /// <summary>
        /// Only acts while a scan is running, so repeated calls raise OnScanStatusChanged(false)
        /// once.
        /// </summary>
        public void StopScanningForDevices()
        {
            if (_isScanning)
            {
                Logger.Debug("BluetoothLEManager: Scanning Stopped");

                // Clearing this flag ends the watchdog loop early, so a scan stopped here never
                // reports NotFound on timeout.
                _needToStopScanning = false;
                _isScanning = false;

                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    // The scanner can be null when Bluetooth is off, and the null-conditional then
                    // skips the stop.
                    _adapter.BluetoothLeScanner?.StopScan(_leScanCallbackLollipop);
                }
                else
                {
                    _adapter.StopLeScan(_leScanCallback);
                }

                if (_eventsListener != null)
                {
                    _eventsListener.OnScanStatusChanged(false);
                }
            }
        }

        /// <summary>
        /// Connects only by scanning: it waits until the target shows up, then connects to the
        /// found object. Other devices found meanwhile are still reported as discovered.
        /// </summary>
        public void ConnectToDeviceOrig(DeviceModel device)
        {
            DisconnectDevice();

            if (_adapter != null && _adapter.IsEnabled)
            {
                _deviceToConnect = device;

                // If the scan times out without a match, the watchdog reports NotFound for the
                // target.
                BeginScanningForDevices((BluetoothDevice foundDevice, int rssi) =>
                {
                    if (BleHelper.IsSameDevices(foundDevice, device))
                    {
                        StopScanningForDevices();

                        ConnectToDevice(foundDevice);
                    }
                    else if (_eventsListener != null)
                    {
                        _eventsListener.OnDeviceDiscovered(ToDevice(foundDevice, rssi));
                    }
                });
            }
            else
            {
                _gattCallback.NotifyListenerOnChangedDeviceStatus(device, DeviceStatus.NotFound);
            }
        }

        /// <summary>
        /// Unlike ConnectToDeviceOrig, it first tries a direct connection by stored address and
        /// also starts a scan. A match found by the scan stops the scan and connects with the
        /// scanned device object.
        /// </summary>
        public void ConnectToDevice(DeviceModel device)
        {
            DisconnectDevice();

            if (_adapter != null && _adapter.IsEnabled)
            {
                _deviceToConnect = device;

                // GetRemoteDevice builds a device object from the address without the device
                // needing to be in range. Whether it is reachable only shows in the later GATT
                // callback.
                BluetoothDevice remoteDevice = _adapter.GetRemoteDevice(device.Address);
                if (remoteDevice != null)
                {
                    ConnectToDevice(remoteDevice);
                }

                BeginScanningForDevices((BluetoothDevice foundDevice, int rssi) =>
                {
                    if (BleHelper.IsSameDevices(foundDevice, device))
                    {
                        StopScanningForDevices();

                        ConnectToDevice(foundDevice);
                    }
                    else if (_eventsListener != null)
                    {
                        _eventsListener.OnDeviceDiscovered(ToDevice(foundDevice, rssi));
                    }
                });
            }
            else
            {
                // A disabled or missing adapter is reported at once as NotFound, without a
                // scan.
                _gattCallback.NotifyListenerOnChangedDeviceStatus(device, DeviceStatus.NotFound);
            }
        }

        /// <summary>
        /// Sets _manualDisconnect before calling Disconnect so the Disconnected callback reports
        /// DisconnectedManual, not NotFound. The pair is cleared whatever the outcome, so a
        /// second call does nothing.
        /// </summary>
        public void DisconnectDevice()
        {
            if (_connectedDevice.Key != null && _connectedDevice.Value != null)
            {
                string deviceName = _connectedDevice.Key.Name;

                try
                {
                    _manualDisconnect = true;

                    Logger.Debug("BluetoothLEManager: Disconnect was called for Connected " + deviceName);

                    _connectedDevice.Value.Disconnect();
                }
                catch (System.Exception e)
                {
                    Logger.Warn("BluetoothLEManager: FAILED on Disconnect from " + deviceName + " with exception: " + e.Message);
                }
            }
            else if (_connectedDevice.Key != null)
            {
                Logger.Debug("BluetoothLEManager: Disconnect was called for Not Connected " + _connectedDevice.Key.Name);
                if (_eventsListener != null)
                {
                    DeviceModel device = ToDevice(_connectedDevice.Key);
                    device.Status = DeviceStatus.Disconnected;
                    _eventsListener.OnDeviceStatusChanged(device);
                }
            }

            _connectedDevice = new KeyValuePair<BluetoothDevice, BluetoothGatt>(null, null);
        }

        /// <summary>
        /// Does nothing but log unless services have been discovered and a GATT connection is held.
        /// Any exception is logged, not thrown.
        /// </summary>
        public void SubscribeForHeartRateUpdate(bool enable)
        {
            try
            {
                if (_heartRateCharacteristic != null && _connectedDevice.Value != null)
                {
                    Logger.Debug("BluetoothLEManager: HeartRate updates " + (enable ? "requested" : "stopped") + " from " + _connectedDevice.Key.Name);

                    _connectedDevice.Value.SetCharacteristicNotification(_heartRateCharacteristic, enable);
                    // 0x2902 is the standard Client Characteristic Configuration descriptor.
                    // Writing the enable or disable value to it is what makes the sensor start or
                    // stop sending notifications; the local SetCharacteristicNotification call
                    // alone only routes them.
                    BluetoothGattDescriptor uuidDescriptor = _heartRateCharacteristic.GetDescriptor(UUID.FromString("00002902-0000-1000-8000-00805f9b34fb"));

                    List<byte> notifyValue = new List<byte>(enable ? BluetoothGattDescriptor.EnableNotificationValue : BluetoothGattDescriptor.DisableNotificationValue);
                    uuidDescriptor.SetValue(notifyValue.ToArray());

                    _connectedDevice.Value.WriteDescriptor(uuidDescriptor);
                }
                else
                {
                    Logger.Warn("BluetoothLEManager: HeartRate updates requested Failed. No connected device found");
                }
            }
            catch (System.Exception e)
            {
                Logger.Warn("BluetoothLEManager: SubscribeForHeartRateUpdate: " + e.Message);
            }
        }

        #endregion

        #region Private/Protected methods

        /// <summary>
        /// Starting a new scan first stops any running one, so only one scan callback is ever
        /// active. The given action is handed to the callback for each result.
        /// </summary>
        protected void BeginScanningForDevices(Action<BluetoothDevice, int> scanCallback = null)
        {
            if (_isScanning)
            {
                StopScanningForDevices();
            }

            _isScanning = true;

            Logger.Debug("BluetoothLEManager: Scanning Started");

            if ((int)Build.VERSION.SdkInt >= 21)
            {
                _leScanCallbackLollipop.SetupForNewScanning(scanCallback);

                _adapter.BluetoothLeScanner?.StartScan(_leScanCallbackLollipop);
            }
            else
            {
                _leScanCallback.SetupForNewScanning(scanCallback);

                _adapter.StartLeScan(_leScanCallback);
            }

            if (_eventsListener != null)
            {
                _eventsListener.OnScanStatusChanged(true);
            }

            // This scan's number is captured so its watchdog can tell whether a later scan has
            // replaced it.
            int scanNumber = ++_scanNumber;

            // The watchdog runs on a pool thread and sleeps in steps. Example: with no stop,
            // timePassed reaches 10000, the check still passes, one more sleep makes 10500, and
            // the loop exits.
            Task.Factory.StartNew(() =>
            {
                _needToStopScanning = true;

                int timePassed = 0;

                do
                {
                    System.Threading.Thread.Sleep(500);
                    timePassed += 500;
                } while (_needToStopScanning && scanNumber == _scanNumber && timePassed <= _scanTimeout);

                // Nothing more happens if the scan was stopped elsewhere or another scan began.
                // Only the scan that ran out of time stops itself.
                if (_needToStopScanning && scanNumber == _scanNumber)
                {
                    StopScanningForDevices();

                    // NotFound is sent only for a pending connect target that did not end up as
                    // the connected device. A plain discovery scan just ends.
                    if (_deviceToConnect != null && _eventsListener != null)
                    {
                        if (_connectedDevice.Key == null || !BleHelper.IsSameDevices(_connectedDevice.Key, _deviceToConnect))
                        {
                            _deviceToConnect.Status = DeviceStatus.NotFound;
                            _eventsListener.OnDeviceStatusChanged(_deviceToConnect);
                        }
                    }
                }
            });
        }

        protected void ConnectToDevice(BluetoothDevice device)
        {
            if (device != null)
            {
                // ConnectGatt is posted to the main looper rather than called on the caller's
                // thread, which may be the scan callback or the watchdog. AutoConnect false asks
                // for a direct connection attempt.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    Logger.Debug("BluetoothLEManager: Connect to " + device.Name + " requested");

                    device.ConnectGatt(Application.Context, false, _gattCallback);
                });
            }
            else
            {
                Logger.Warn("BluetoothLEManager: Connect to device FAILED, invalid parameter");
            }
        }

        #endregion

        #region Inner classes

        /// <summary>
        /// Receives GATT events for every connection this manager opens. It updates the parent's
        /// connection fields and sends status changes to the listener.
        /// </summary>
        protected class GattCallback : BluetoothGattCallback
        {
            protected BluetoothLEManager _parent;

            public GattCallback(BluetoothLEManager parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// A connection is not reported as Connected here. That waits for OnServicesDiscovered
            /// to confirm the heart-rate characteristic.
            /// </summary>
            public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
            {
                Logger.Debug(string.Format("BluetoothLEManager: {0}, status {1}, state {2}", gatt.Device.Name, status, newState.ToString()));

                base.OnConnectionStateChange(gatt, status, newState);

                // Any non-success status is handled as a disconnect, so a failed connect attempt
                // takes the same cleanup path.
                if (status != GattStatus.Success)
                {
                    newState = ProfileState.Disconnected;
                }

                switch (newState)
                {
                    case ProfileState.Disconnected:
                        // The GATT is closed on every disconnect, whichever branch follows.
                        gatt.Close();
                        // This is a late disconnect from an older GATT that was replaced, such as
                        // the one DisconnectDevice dropped when a new connection came up. It only
                        // clears the manual flag and raises no event, so the current connection's
                        // state stays as it is.
                        if (_parent._connectedDevice.Key != null && _parent._connectedDevice.Value != gatt)
                        {
                            _parent._manualDisconnect = false;
                            return;
                        }
                        _parent._connectedDevice = new KeyValuePair<BluetoothDevice, BluetoothGatt>(null, null);

                        // The status reported depends on why the link ended. After
                        // DisconnectDevice it is DisconnectedManual; while a connect target is
                        // still pending (the attempt never completed) it is NotFound; otherwise it
                        // is a plain Disconnected.
                        if (_parent._manualDisconnect)
                        {
                            Logger.Debug("manual disconnect");

                            _parent._deviceToConnect = null;

                            NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.DisconnectedManual);
                        }
                        else if (_parent._deviceToConnect != null)
                        {
                            Logger.Debug("not found device");

                            _parent._deviceToConnect = null;

                            NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.NotFound);
                        }
                        else
                        {
                            Logger.Debug("device disconnected");

                            NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.Disconnected);
                        }

                        _parent._manualDisconnect = false;

                        break;
                    case ProfileState.Connecting:
                        {
                            NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.Connecting);
                            break;
                        }
                    case ProfileState.Connected:
                        {
                            // Drops any previous connection before storing the new pair. The old
                            // GATT's later Disconnected callback then meets the stale-GATT check
                            // above and raises no event.
                            _parent.DisconnectDevice();

                            _parent._connectedDevice = new KeyValuePair<BluetoothDevice, BluetoothGatt>(gatt.Device, gatt);

                            gatt.DiscoverServices();

                            // Clearing the target here keeps a running watchdog from reporting
                            // NotFound for a device that did connect.
                            if (_parent._deviceToConnect != null && BleHelper.IsSameDevices(gatt.Device, _parent._deviceToConnect))
                            {
                                _parent._deviceToConnect = null;
                            }

                            break;
                        }
                    case ProfileState.Disconnecting:
                        {
                            NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.Disconnecting);
                            break;
                        }
                    // For any other state value, the link is asked to disconnect.
                    default:
                        gatt.Disconnect();
                        break;
                }
            }

            /// <summary>
            /// Sets the status on the given model itself before passing it on. Callers always hand
            /// in a fresh model from ToDevice or the caller's own one.
            /// </summary>
            public void NotifyListenerOnChangedDeviceStatus(DeviceModel device, DeviceStatus status)
            {
                device.Status = status;

                if (_parent._eventsListener != null)
                {
                    _parent._eventsListener.OnDeviceStatusChanged(device);
                }
            }

            public override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
            {
                base.OnServicesDiscovered(gatt, status);

                Logger.Debug(string.Format("BluetoothLEManager: Services Discovered for {0}", gatt.Device.Name));

                BluetoothGattCharacteristic characteristic = null;

                // Takes the first matching characteristic across all services; the inner break and
                // the outer check together stop both loops.
                foreach (BluetoothGattService service in gatt.Services)
                {
                    foreach (BluetoothGattCharacteristic ch in service.Characteristics)
                    {
                        if (ch.Uuid.ToString() == HEART_RATE_MEASUREMENT)
                        {
                            characteristic = ch;
                            break;
                        }
                    }

                    if (characteristic != null)
                    {
                        break;
                    }
                }

                if (characteristic != null)
                {
                    _parent._heartRateCharacteristic = characteristic;
                    NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.Connected);
                }
                else
                {
                    Logger.Warn(string.Format("BluetoothLEManager: UNSUPPORTED DEVICE! Heart Rate Services was not found on {0}", gatt.Device.Name));
                    // A device without heart rate is disconnected before NotSupported is
                    // sent, so it is not kept as connected.
                    _parent.DisconnectDevice();
                    NotifyListenerOnChangedDeviceStatus(ToDevice(gatt.Device), DeviceStatus.NotSupported);
                }
            }

            public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
            {
                base.OnCharacteristicRead(gatt, characteristic, status);

                if (status == GattStatus.Success && HEART_RATE_MEASUREMENT == characteristic.Uuid.ToString())
                {
                    ReadHartRate(gatt, characteristic);
                }
            }

            /// <summary>
            /// Runs for each notification once SubscribeForHeartRateUpdate has enabled them, and
            /// sends the parsed rate to the listener.
            /// </summary>
            public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
            {
                base.OnCharacteristicChanged(gatt, characteristic);

                if (HEART_RATE_MEASUREMENT == characteristic.Uuid.ToString())
                {
                    int heartRateValue = ReadHartRate(gatt, characteristic);

                    if (_parent._eventsListener != null)
                    {
                        _parent._eventsListener.OnHeartRateUpdateRecived(new HeartRateData
                        {
                            Rate = heartRateValue,
                        });
                    }
                }
            }

            /// <summary>
            /// Reads the value at offset 1, skipping the leading byte of the measurement. Whether
            /// one or two bytes are read depends on whether the characteristic's properties include
            /// Broadcast.
            /// </summary>
            private int ReadHartRate(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
            {
                GattProperty flag = characteristic.Properties;
                int value = 0;

                if (!flag.HasFlag(GattProperty.Broadcast))
                {
                    value = (characteristic.GetIntValue(GattFormat.Uint8, 1)).IntValue();
                }
                else
                {
                    value = (characteristic.GetIntValue(GattFormat.Uint16, 1)).IntValue();
                }

                return value;
            }
        }

        #endregion
    }
}
