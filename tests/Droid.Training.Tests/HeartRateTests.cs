using System.Collections.Generic;
using Android.Bluetooth;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using Xunit;

namespace Droid.Training.Tests
{
    /// <summary>
    /// BluetoothLEManager as a heart-rate strap's notifications reach it.
    /// </summary>
    public class HeartRateTests
    {
        /// <summary>
        /// The manager with a listener that keeps the heart rates it is handed.
        /// </summary>
        private class Strap : BluetoothLEManager, IBLEListener
        {
            public readonly List<int> Rates = new List<int>();

            public Strap() => SetEventsListener(this);

            public void Notify(string uuid, params byte[] value)
            {
                var characteristic = new BluetoothGattCharacteristic(Java.Util.UUID.FromString(uuid), GattProperty.Notify, GattPermission.Read);
                characteristic.SetValue(value);
                _gattCallback.OnCharacteristicChanged(null, characteristic);
            }

            public void OnHeartRateUpdateRecived(HeartRateData details) => Rates.Add(details.Rate);
            public void OnDeviceDiscovered(DeviceModel device) { }
            public void OnDeviceStatusChanged(DeviceModel device) { }
            public void OnScanStatusChanged(bool isScanning) { }
        }

        [Fact]
        public void HeartRateMeasurementReachesTheListener()
        {
            var strap = new Strap();

            strap.Notify(BluetoothLEManager.HEART_RATE_MEASUREMENT, 0x00, 72);
            strap.Notify("00002a38-0000-1000-8000-00805f9b34fb", 0x00, 90);

            Assert.Equal(new[] { 72 }, strap.Rates);
        }
    }
}
