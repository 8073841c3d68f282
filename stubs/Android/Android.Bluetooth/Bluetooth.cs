// Stands in for Android.Bluetooth and Android.Bluetooth.LE: the host has no Bluetooth, so there is no
// default adapter; the types are there for the code that would run with one.
using System;
using System.Collections.Generic;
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
        BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter => null;
        public bool IsEnabled => false;
        public State State => State.Off;
        public bool Enable() => false;
        public LE.BluetoothLeScanner BluetoothLeScanner => null;
        public BluetoothDevice GetRemoteDevice(string address) => null;
        public bool StartLeScan(ILeScanCallback callback) => false;
        public void StopLeScan(ILeScanCallback callback) { }

        public interface ILeScanCallback : IJavaObject
        {
            void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
        }
    }

    public sealed class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter => null;
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        BluetoothDevice() { }
        public string Name { get; }
        public string Address { get; }
        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback) => null;
    }

    public sealed class BluetoothGatt : Java.Lang.Object
    {
        BluetoothGatt() { }
        public BluetoothDevice Device { get; }
        public IList<BluetoothGattService> Services { get; } = new List<BluetoothGattService>();
        public bool DiscoverServices() => false;
        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable) => false;
        public bool WriteDescriptor(BluetoothGattDescriptor descriptor) => false;
        public void Disconnect() { }
        public void Close() { }
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
        public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
    }

    public sealed class BluetoothGattService : Java.Lang.Object
    {
        BluetoothGattService() { }
        public IList<BluetoothGattCharacteristic> Characteristics { get; } = new List<BluetoothGattCharacteristic>();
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
        public BluetoothGattDescriptor GetDescriptor(Java.Util.UUID uuid) => null;
    }

    public sealed class BluetoothGattDescriptor : Java.Lang.Object
    {
        BluetoothGattDescriptor() { }
        public static IList<byte> EnableNotificationValue { get; } = new byte[] { 1, 0 };
        public static IList<byte> DisableNotificationValue { get; } = new byte[] { 0, 0 };
        public bool SetValue(byte[] value) => false;
    }
}

namespace Android.Bluetooth.LE
{
    public enum ScanCallbackType { AllMatches = 1, FirstMatch = 2, MatchLost = 4 }

    public enum ScanFailure { AlreadyStarted = 1, ApplicationRegistrationFailed = 2, InternalError = 3, FeatureUnsupported = 4 }

    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        BluetoothLeScanner() { }
        public void StartScan(ScanCallback callback) { }
        public void StopScan(ScanCallback callback) { }
    }

    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnBatchScanResults(IList<ScanResult> results) { }
        public virtual void OnScanFailed([GeneratedEnum] ScanFailure errorCode) { }
        public virtual void OnScanResult([GeneratedEnum] ScanCallbackType callbackType, ScanResult result) { }
    }

    public sealed class ScanResult : Java.Lang.Object
    {
        ScanResult() { }
        public BluetoothDevice Device { get; }
        public int Rssi { get; }
        public ScanRecord ScanRecord { get; }
    }

    public sealed class ScanRecord : Java.Lang.Object
    {
        ScanRecord() { }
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
