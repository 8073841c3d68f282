/*
 * Drives BluetoothLEManager's shared instance against HeartRateStrap and checks the callbacks its
 * listener gets: discovery, connection statuses, scan state and rates. Work reaches the listener
 * through the main looper, so each test pumps it with RunUntil between steps and then asserts on
 * what Listener recorded. SetRate puts the strap on with a rate and SwitchOff turns it off, and
 * each test switches it off before it ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.Bluetooth;
using Android.OS;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using Xunit;

namespace Droid.Training.Tests
{
    /// <summary>
    /// BluetoothLEManager with the heart-rate strap of the Android stand-in: what it hands its listener.
    /// </summary>
    public class HeartRateTests
    {
        /// <summary>
        /// Records every callback; Scanning holds only the last scan state reported.
        /// </summary>
        private class Listener : IBLEListener
        {
            public readonly List<int> Rates = new List<int>();
            public readonly List<DeviceModel> Found = new List<DeviceModel>();
            public readonly List<DeviceStatus> Statuses = new List<DeviceStatus>();
            public bool Scanning;

            public void OnHeartRateUpdateRecived(HeartRateData details) => Rates.Add(details.Rate);
            public void OnDeviceDiscovered(DeviceModel device) => Found.Add(device);
            public void OnDeviceStatusChanged(DeviceModel device) => Statuses.Add(device.Status);
            public void OnScanStatusChanged(bool isScanning) => Scanning = isScanning;
        }

        /// <summary>Runs the main loop until the condition holds (or the time is up).</summary>
        private static void RunUntil(Func<bool> done, int millis = 3000)
        {
            // Pumps pending main-looper messages every 20 ms until the condition holds or the time
            // runs out. It returns silently on timeout, so the assertions that follow decide the
            // outcome.
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < millis)
            {
                Looper.MainLooper.RunPending();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void TheRateReachesTheListenerOnlyWhileSubscribed_ADropIsADisconnect_AndAManualOneIsTold()
        {
            var listener = new Listener();
            var manager = BluetoothLEManager.Current;
            manager.SetEventsListener(listener);
            HeartRateStrap.SetRate(72);
            manager.StartScanningForDevices();
            RunUntil(() => listener.Found.Count > 0);
            manager.StopScanningForDevices();
            var strap = Assert.Single(listener.Found);

            manager.ConnectToDevice(strap);
            RunUntil(() => listener.Statuses.Contains(DeviceStatus.Connected));
            // With a condition that is always false, RunUntil just pumps for the full 1.5 s, to
            // show that no rate arrives before subscribing.
            RunUntil(() => false, 1500);
            Assert.Empty(listener.Rates);

            manager.SubscribeForHeartRateUpdate(true);
            RunUntil(() => listener.Rates.Count > 0, 2500);
            Assert.Equal(72, listener.Rates.First());

            // After unsubscribing, the rates are cleared and the loop is pumped 1.5 s more, and no
            // rate may arrive.
            manager.SubscribeForHeartRateUpdate(false);
            listener.Rates.Clear();
            RunUntil(() => false, 1500);
            Assert.Empty(listener.Rates);

            // Switching the strap off without a disconnect call must read as Disconnected, unlike
            // the DisconnectedManual that follows DisconnectDevice below.
            HeartRateStrap.SwitchOff();
            RunUntil(() => listener.Statuses.Last() != DeviceStatus.Connected);
            Assert.Equal(DeviceStatus.Disconnected, listener.Statuses.Last());

            HeartRateStrap.SetRate(80);
            manager.ConnectToDevice(strap);
            RunUntil(() => listener.Statuses.Last() == DeviceStatus.Connected);
            manager.DisconnectDevice();
            RunUntil(() => listener.Statuses.Last() != DeviceStatus.Connected);
            Assert.Equal(DeviceStatus.DisconnectedManual, listener.Statuses.Last());
            HeartRateStrap.SwitchOff();
        }

        [Fact]
        public void ConnectingTheOriginalWayStopsTheScanOnceTheStrapIsFound()
        {
            var listener = new Listener();
            var manager = BluetoothLEManager.Current;
            manager.SetEventsListener(listener);
            HeartRateStrap.SetRate(72);

            // Given only a name and an address, the test expects scanning to be off by the time
            // Connected is reported.
            manager.ConnectToDeviceOrig(new DeviceModel { Name = "HRM Strap", Address = "C4:7C:8D:6A:31:0E" });
            RunUntil(() => listener.Statuses.Contains(DeviceStatus.Connected));
            // Read when Connected is first seen, before switching off changes the state.
            var scanningWhenConnected = listener.Scanning;
            HeartRateStrap.SwitchOff();
            RunUntil(() => listener.Statuses.Last() != DeviceStatus.Connected);

            Assert.Contains(DeviceStatus.Connected, listener.Statuses);
            Assert.False(scanningWhenConnected);
        }

        [Fact]
        public void ANewScanBegunWhileAnEarlierOneRunsFindsAStrapSwitchedOnLateInItsOwnWindow()
        {
            var listener = new Listener();
            var manager = BluetoothLEManager.Current;
            manager.SetEventsListener(listener);

            // A second scan starts 8 s into the first, and the strap appears 3.5 s after that; it
            // must still be found, once only, with scanning still on.
            manager.StartScanningForDevices();
            RunUntil(() => false, 8000);
            manager.StartScanningForDevices();
            RunUntil(() => false, 3500);
            HeartRateStrap.SetRate(72);
            RunUntil(() => listener.Found.Count > 0);
            Assert.Single(listener.Found);
            Assert.True(listener.Scanning);

            manager.StopScanningForDevices();
            HeartRateStrap.SwitchOff();
        }
    }
}
