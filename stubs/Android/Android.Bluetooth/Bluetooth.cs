// Stands in for Android.Bluetooth and Android.Bluetooth.LE: an adapter that is on, and one heart-rate strap
// (HeartRateStrap) that the host switches on at a rate ("hr BPM") and off ("hr off"). A strap that is on
// advertises the heart-rate service to LE scans while no link holds it, takes GATT connections, shows its
// heart-rate service when they are discovered and, once a link has enabled notifications (locally and in the
// client configuration descriptor), notifies its rate each second. Switched off, its links drop by timeout.
// GATT callbacks and scan results come on the main loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Bluetooth
{
    public enum State { Off = 10, TurningOn = 11, On = 12, TurningOff = 13 }

    public enum GattStatus { Success = 0, Failure = 257 }

    public enum ProfileState { Disconnected = 0, Connecting = 1, Connected = 2, Disconnecting = 3 }

    [Flags]
    public enum GattProperty { Broadcast = 1, Read = 2, WriteNoResponse = 4, Write = 8, Notify = 16, Indicate = 32 }

    public enum GattFormat { Uint8 = 17, Uint16 = 18, Uint32 = 20 }

    [Flags]
    public enum GattPermission { Read = 1, Write = 16 }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        static readonly BluetoothAdapter adapter = new BluetoothAdapter();

        BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter => adapter;
        /// <summary>
        /// Fixed here: the adapter always reads as on and Enable does nothing, whereas Android
        /// reports and changes the radio's real state.
        /// </summary>
        public bool IsEnabled => true;
        public State State => State.On;
        public bool Enable() => true;
        public LE.BluetoothLeScanner BluetoothLeScanner => LE.BluetoothLeScanner.Instance;
        public BluetoothDevice GetRemoteDevice(string address) => address == HeartRateStrap.Device.Address ? HeartRateStrap.Device : new BluetoothDevice(null, address);
        /// <summary>
        /// Never scans or calls back here, while Android starts a legacy LE scan and returns true
        /// on success.
        /// </summary>
        public bool StartLeScan(ILeScanCallback callback) => false;
        public void StopLeScan(ILeScanCallback callback) { }

        public interface ILeScanCallback : IJavaObject
        {
            void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
        }
    }

    public sealed class BluetoothManager : Java.Lang.Object
    {
        /// <summary>
        /// Null here; Android's manager returns the device's adapter.
        /// </summary>
        public BluetoothAdapter Adapter => null;
    }

    // The strap the host drives: on at a rate, or off.
    public static class HeartRateStrap
    {
        internal const string HeartRateService = "0000180d-0000-1000-8000-00805f9b34fb";
        internal static readonly BluetoothDevice Device = new BluetoothDevice("HRM Strap", "C4:7C:8D:6A:31:0E");
        internal static readonly List<BluetoothGatt> Links = new List<BluetoothGatt>();
        static Timer beat;

        public static int Rate { get; private set; }
        public static bool IsOn => Rate > 0;
        internal static bool Advertising => IsOn && Links.Count == 0;

        // On (advertising, if it was off) and notifying this rate from now on.
        public static void SetRate(int bpm)
        {
            if (bpm <= 0)
                throw new ArgumentOutOfRangeException(nameof(bpm));
            var wasOn = IsOn;
            Rate = bpm;
            if (wasOn)
                return;
            beat = new Timer(_ => Handler.Main.Post(() => Links.ToList().ForEach(l => l.Notify(Rate))), null, 1000, 1000);
            LE.BluetoothLeScanner.Instance.Advertise();
        }

        public static void SwitchOff()
        {
            Rate = 0;
            beat?.Dispose();
            Links.ToList().ForEach(l => l.Lost());
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice(string name, string address)
        {
            Name = name;
            Address = address;
        }
        public string Name { get; }
        public string Address { get; }

        // A link to the strap while it is on; any other attempt fails.
        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            // autoConnect is ignored, so a strap that is off fails at once, whereas Android with
            // autoConnect waits for the device to come in range.
            var gatt = new BluetoothGatt(this, callback);
            gatt.Post(() =>
            {
                var reached = this == HeartRateStrap.Device && HeartRateStrap.IsOn;
                if (reached)
                    HeartRateStrap.Links.Add(gatt);
                callback.OnConnectionStateChange(gatt, reached ? GattStatus.Success : GattStatus.Failure, reached ? ProfileState.Connected : ProfileState.Disconnected);
            });
            return gatt;
        }
    }

    public sealed class BluetoothGatt : Java.Lang.Object
    {
        static readonly Java.Util.UUID HeartRateMeasurement = Java.Util.UUID.FromString("00002a37-0000-1000-8000-00805f9b34fb");
        internal static readonly Java.Util.UUID ClientConfiguration = Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");
        readonly BluetoothGattCallback callback;
        readonly List<BluetoothGattCharacteristic> notifying = new List<BluetoothGattCharacteristic>();
        bool closed;

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            this.callback = callback;
        }
        public BluetoothDevice Device { get; }
        public IList<BluetoothGattService> Services { get; } = new List<BluetoothGattService>();
        bool Connected => HeartRateStrap.Links.Contains(this);

        internal void Post(Action action) => Handler.Main.Post(() => { if (!closed) action(); });

        public bool DiscoverServices()
        {
            if (!Connected)
                return false;
            Post(() =>
            {
                var measurement = new BluetoothGattCharacteristic(HeartRateMeasurement, GattProperty.Notify, GattPermission.Read);
                measurement.Descriptors.Add(new BluetoothGattDescriptor(ClientConfiguration));
                Services.Clear();
                Services.Add(new BluetoothGattService(measurement));
                callback.OnServicesDiscovered(this, GattStatus.Success);
            });
            return true;
        }

        // On this side: whether the link hands the characteristic's notifications to the callback.
        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            notifying.Remove(characteristic);
            if (enable)
                notifying.Add(characteristic);
            return Connected;
        }

        // The strap keeps the client configuration written to it: 1 0 has it notify.
        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            // No callback follows the write here, and any number of writes may be issued at once.
            // Android reports each write through OnDescriptorWrite and refuses a new request while
            // one is pending.
            if (!Connected)
                return false;
            descriptor.Written = descriptor.Value;
            return true;
        }

        public void Disconnect()
        {
            if (!HeartRateStrap.Links.Remove(this))
                return;
            Post(() => callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected));
            LE.BluetoothLeScanner.Instance.Advertise();
        }

        public void Close()
        {
            closed = true;
            HeartRateStrap.Links.Remove(this);
        }

        // The strap went out of reach: the link's supervision timeout (status 8) ends it.
        internal void Lost()
        {
            HeartRateStrap.Links.Remove(this);
            Post(() => callback.OnConnectionStateChange(this, (GattStatus)8, ProfileState.Disconnected));
        }

        // Flags 0 (the rate in one byte), then the rate.
        internal void Notify(int rate)
        {
            foreach (var characteristic in notifying.Where(c => c.Uuid.Equals(HeartRateMeasurement)
                && c.GetDescriptor(ClientConfiguration)?.Written?.SequenceEqual(BluetoothGattDescriptor.EnableNotificationValue) == true))
            {
                characteristic.SetValue(new byte[] { 0, (byte)rate });
                callback.OnCharacteristicChanged(this, characteristic);
            }
        }
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        /// <summary>
        /// Only these callbacks exist here; Android's class also has OnDescriptorWrite,
        /// OnCharacteristicWrite and OnMtuChanged, among others.
        /// </summary>
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
        public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
    }

    public sealed class BluetoothGattService : Java.Lang.Object
    {
        internal BluetoothGattService(params BluetoothGattCharacteristic[] characteristics) { Characteristics = characteristics.ToList(); }
        public IList<BluetoothGattCharacteristic> Characteristics { get; }
    }

    public sealed class BluetoothGattCharacteristic : Java.Lang.Object
    {
        byte[] _value = new byte[0];
        public BluetoothGattCharacteristic(Java.Util.UUID uuid, GattProperty properties, GattPermission permissions)
        {
            Uuid = uuid;
            Properties = properties;
        }
        public Java.Util.UUID Uuid { get; }
        public GattProperty Properties { get; }
        public bool SetValue(byte[] value) { _value = value; return true; }

        // Little-endian, the format's low four bits giving the byte count; null past the end.
        public Java.Lang.Integer GetIntValue(GattFormat formatType, int offset)
        {
            var size = (int)formatType & 0xF;
            if (offset + size > _value.Length)
                return null;
            var result = 0;
            for (var i = size - 1; i >= 0; i--)
                result = (result << 8) | _value[offset + i];
            return new Java.Lang.Integer(result);
        }
        internal List<BluetoothGattDescriptor> Descriptors { get; } = new List<BluetoothGattDescriptor>();
        public BluetoothGattDescriptor GetDescriptor(Java.Util.UUID uuid) => Descriptors.FirstOrDefault(d => d.Uuid.Equals(uuid));
    }

    public sealed class BluetoothGattDescriptor : Java.Lang.Object
    {
        internal BluetoothGattDescriptor(Java.Util.UUID uuid) { Uuid = uuid; }
        public static IList<byte> EnableNotificationValue { get; } = new byte[] { 1, 0 };
        public static IList<byte> DisableNotificationValue { get; } = new byte[] { 0, 0 };
        internal Java.Util.UUID Uuid { get; }
        internal byte[] Value { get; private set; }
        internal byte[] Written { get; set; }
        public bool SetValue(byte[] value) { Value = value; return true; }
    }
}

namespace Android.Bluetooth.LE
{
    public enum ScanCallbackType { AllMatches = 1, FirstMatch = 2, MatchLost = 4 }

    public enum ScanFailure { AlreadyStarted = 1, ApplicationRegistrationFailed = 2, InternalError = 3, FeatureUnsupported = 4 }

    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        internal static readonly BluetoothLeScanner Instance = new BluetoothLeScanner();
        readonly List<ScanCallback> scans = new List<ScanCallback>();

        BluetoothLeScanner() { }

        public void StartScan(ScanCallback callback)
        {
            // A repeated callback is ignored silently here, whereas Android reports OnScanFailed
            // with AlreadyStarted.
            if (scans.Contains(callback))
                return;
            scans.Add(callback);
            Advertise(callback);
        }

        public void StopScan(ScanCallback callback) => scans.Remove(callback);

        internal void Advertise() => scans.ForEach(Advertise);

        // The strap's advertisement reaches a running scan half a second on.
        void Advertise(ScanCallback callback) => Handler.Main.PostDelayed(() =>
        {
            // Each advertising call yields at most one result, with a fixed RSSI of -60, while
            // Android keeps reporting advertisements for as long as a scan runs.
            if (scans.Contains(callback) && HeartRateStrap.Advertising)
                callback.OnScanResult(ScanCallbackType.AllMatches, new ScanResult(HeartRateStrap.Device, -60, new ScanRecord(ParcelUuid.FromString(HeartRateStrap.HeartRateService))));
        }, 500);
    }

    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnBatchScanResults(IList<ScanResult> results) { }
        public virtual void OnScanFailed([GeneratedEnum] ScanFailure errorCode) { }
        public virtual void OnScanResult([GeneratedEnum] ScanCallbackType callbackType, ScanResult result) { }
    }

    public sealed class ScanResult : Java.Lang.Object
    {
        internal ScanResult(BluetoothDevice device, int rssi, ScanRecord record)
        {
            Device = device;
            Rssi = rssi;
            ScanRecord = record;
        }
        public BluetoothDevice Device { get; }
        public int Rssi { get; }
        public ScanRecord ScanRecord { get; }
    }

    public sealed class ScanRecord : Java.Lang.Object
    {
        internal ScanRecord(params ParcelUuid[] serviceUuids) { ServiceUuids = serviceUuids; }
        public IList<ParcelUuid> ServiceUuids { get; }
    }
}

namespace Android.OS
{
    public sealed class ParcelUuid : Java.Lang.Object
    {
        ParcelUuid(Java.Util.UUID uuid) { Uuid = uuid; }
        public Java.Util.UUID Uuid { get; }
        public static ParcelUuid FromString(string uuid) => new ParcelUuid(Java.Util.UUID.FromString(uuid));
    }
}
