/*
 * Drives the external device pairing view model through four services, all built with Stub<T>.Of
 * from pairs of a member name and a handler: the BLE service, the device store, result navigation
 * and the workout service. Run lists and reconnects the remembered device and starts a scan. A
 * discovered device is added to the list, a tap starts one connection, and a Connected status
 * change saves that device and closes the pairing with a CanBeContinued result. The second test
 * checks that going back with a device already connected, during an unfinished workout, closes
 * with the same result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace Core.Modules.Tests
{
    public class DevicePairingTests
    {
        [Fact]
        public void PickedMonitor_IsRememberedWhenItConnects_AndClosesThePairing_ATapOnItWhileConnectingIsIgnored()
        {
            var connects = new List<DeviceModel>();
            var saved = new List<DeviceModel>();
            // Set to Close's second argument, the result the pairing closes with; null means it
            // has not closed yet.
            object closedWith = null;
            var remembered = new DeviceModel { Name = "Polar H10", Address = "AA:01", Status = DeviceStatus.PairedNotConnected };
            // The BLE service and navigation are reached through the container, since the
            // constructor does not take them.
            Mvx.RegisterSingleton(Stub<IBLEService>.Of(("SetListener", a => null), ("get_ConnectedDevice", a => null),
                ("Connect", a => { connects.Add((DeviceModel)a[0]); return null; }), ("ScanForDevices", a => null), ("ClearListener", a => null)));
            Mvx.RegisterSingleton(Stub<IAlbevanResultNavigationService>.Of(("Close", a => { closedWith = a[1]; return Task.FromResult(true); })));
            var devices = Stub<IBleDeviceService>.Of(("GetBleDevice", a => remembered), ("SaveBleDevice", a => { saved.Add((DeviceModel)a[0]); return null; }));
            // No workout service is given in this test.
            var pairing = new ExternalDevicesPairViewModel(new MvxMessengerHub(), devices, null);

            // The remembered monitor is listed and reconnected, and a scan runs.
            pairing.Run();
            Assert.Equal("Polar H10", pairing.AllDevices.Single().Name);
            Assert.Same(remembered, connects.Single());
            Assert.True(pairing.Searching);

            // One the scan finds is picked; a second tap while it connects does nothing.
            pairing.OnDeviceDiscovered(new DeviceModel { Name = "Wahoo TICKR", Address = "BB:02", Status = DeviceStatus.Disconnected });
            var tickr = pairing.AllDevices.Single(d => d.Name == "Wahoo TICKR");
            tickr.Select.Execute(null);
            // The second tap while the device is Connecting adds no connect, so connects holds
            // only the remembered device and this one, 2 in all.
            tickr.Select.Execute(null);
            Assert.Equal(DeviceStatus.Connecting, tickr.DeviceStatus);
            Assert.Equal(2, connects.Count);
            Assert.Null(closedWith);

            // The Connected status saves this device, marks the previously remembered one
            // Disconnected and closes the pairing.
            pairing.OnDeviceStatusChanged(new DeviceModel { Name = "Wahoo TICKR", Address = "BB:02", Status = DeviceStatus.Connected });
            Assert.Equal("BB:02", saved.Single().Address);
            Assert.Equal(DeviceStatus.Disconnected, pairing.AllDevices.Single(d => d.Name == "Polar H10").DeviceStatus);
            Assert.Equal(CardioWorkoutState.CanBeContinued, ((ExternalDevicesPairViewModel.Results)closedWith).State);
        }

        [Fact]
        public async Task BackWithTheMonitorConnected_DuringARunningWorkout_LetsTheWorkoutGoOn()
        {
            object closedWith = null;
            var strap = new DeviceModel { Name = "Polar H10", Address = "AA:01", Status = DeviceStatus.Connected };
            // The BLE service already reports a connected device.
            Mvx.RegisterSingleton(Stub<IBLEService>.Of(("SetListener", a => null), ("get_ConnectedDevice", a => strap), ("ScanForDevices", a => null)));
            Mvx.RegisterSingleton(Stub<IAlbevanResultNavigationService>.Of(("Close", a => { closedWith = a[1]; return Task.FromResult(true); })));
            // IsFinished returning false makes the active session an unfinished workout.
            var running = Stub<IWorkoutSessionController>.Of(("get_IsFinished", a => false));
            var workouts = Stub<IWorkoutSessionService>.Of(("get_ActiveSessionController", a => running));
            var pairing = new ExternalDevicesPairViewModel(new MvxMessengerHub(), Stub<IBleDeviceService>.Of(("GetBleDevice", a => null)), workouts);

            pairing.Run();
            // Back closes with CanBeContinued, because a device is connected and the workout is
            // not finished.
            await pairing.OnBackPressed();
            Assert.Equal(CardioWorkoutState.CanBeContinued, ((ExternalDevicesPairViewModel.Results)closedWith).State);
        }
    }
}
