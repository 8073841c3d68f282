/*
 * Decides whether a scanned Bluetooth device and a stored model or another device are the same by
 * requiring both name and address to match.
 */
using Android.Bluetooth;
using CYRINO.Health.Core.Modules.Workouts.Models;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    public static class BleHelper
    {
        public static bool IsSameDevices(BluetoothDevice bleDevice, DeviceModel device)
        {
            // A null on either side gives false, so a missing model never matches.
            return device != null && 
                   bleDevice != null && 
                   bleDevice.Name == device.Name && 
                   bleDevice.Address == device.Address;
        }

        public static bool IsSameDevices(BluetoothDevice bleDevice, BluetoothDevice device)
        {
            return device != null && 
                   bleDevice.Name == device.Name && 
                   bleDevice.Address == device.Address;
        }
    }
}
