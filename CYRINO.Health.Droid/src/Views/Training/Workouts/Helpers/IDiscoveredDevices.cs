/*
 * Exposes a list of Bluetooth devices through a getter that returns a modifiable List.
 */
using System.Collections.Generic;
using Android.Bluetooth;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    public interface IDiscoveredDevices
    {
        List<BluetoothDevice> DiscoveredDevices { get; }
    }
}
