using System;
using System.Collections.Generic;
using Java.Lang;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.OS;
using System.Linq;
using static CYRINO.Health.Core.Constants;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    /// <summary>
    /// This classes main purpose is to handle Scanning of the BLE devices which is a part of BluetoothLEManager.Scan.
    /// </summary>
	public class ScanCallback:Java.Lang.Object, BluetoothAdapter.ILeScanCallback, IDiscoveredDevices
	{
        /// <summary>
        /// Holds the manager's per-device callback; it is null until SetupForNewScanning is called.
        /// </summary>
        private Action<BluetoothDevice, int> _scanCallback;

        private List<BluetoothDevice> _discoveredDevices;

        /// <summary>
        /// find all service UUIDs in an advertising packet.
        /// </summary>
        /// <param name="adv_data">Advise data.</param>
        private List<string> parseUuids(byte[] adv_data)
        {
            List<string> uuids = new List<string>();

            try
            {
                int offset = 0;
                // Stops two bytes before the end because each record needs at least a length and a
                // type byte.
                while (offset < adv_data.Length - 2)
                {
                    //get the length and type of the data
                    int len = adv_data[offset++];

                    // A zero length marks padding at the end of the advertising data.
                    if (len == 0)
                        break;

                    int type = adv_data[offset++];
                    switch (type)
                    {
                        //Partial list supported
                        case 0x02:
                        //Complete list of service class UUIDs
                        case 0x03:
                            // The length includes the type byte, so the UUID bytes number len
                            // minus 1, read two at a time in little-endian order, for example 0x0D
                            // 0x18 gives 0x180D.
                            while (len > 1)
                            {
                                int uuid16 = adv_data[offset++];
                                uuid16 += (adv_data[offset++] << 8);
                                len -= 2;
                                string uuid = string.Format("{0}-0000-1000-8000-00805f9b34fb", uuid16.ToString("X8"));
                                uuids.Add(uuid.ToLower());
                            }
                            break;
                        default:
                            // Skips the data of other record types; the length already counted the
                            // type byte.
                            offset += (len - 1);
                            break;
                    }
                }
            }
            catch
            {
            }
            return uuids;
        }

        public List<BluetoothDevice> DiscoveredDevices => _discoveredDevices;

        /// <summary>
        /// Constructor initializes the list of discovered devices.
        /// </summary>
        public ScanCallback()
        {
            _discoveredDevices = new List<BluetoothDevice>();
        }

        /// <summary>
        /// SetupForNewScanning will initialize delegate which will hold BluetoothLEManager.CallbackForDevice method,
        /// it also will clear the list of discovered devices since we are doing a new scanning.
        /// </summary>
        /// <param name="scanCallback">Scan callback.</param>
        public void SetupForNewScanning(Action<BluetoothDevice, int> scanCallback)
        {
            _scanCallback = scanCallback; // BluetoothLEManager.CallbackForDevice

            _discoveredDevices.Clear();
        }

        /// <summary>
        /// OnLeScan will be processing the available discovered devices obtained by the scanning process.
        /// Those could be BluetoothDevices in Bond, BluetoothDevices which needs to connect with the external app,
        /// we also will get a devices with an rssi (Received signal strength, in dBm), measuring it as signal level 
        /// in negative numbers. 
        /// </summary>
        /// <param name="device">Device.</param>
        /// <param name="rssi">Rssi.</param>
        /// <param name="scanRecord">Scan record.</param>
        public void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord)
        {
            // Each device is reported once per scan, matched by name and address.
            if(!_discoveredDevices.Any(r => BleHelper.IsSameDevices(r, device)))
            {
                var uuids = parseUuids(scanRecord);
                // Only devices advertising the heart-rate service UUID used by the app are kept;
                // others are ignored.
                if(uuids.Count > 0 && uuids.Contains(ServiceUUIDString.ToLower()))
                {
                    _discoveredDevices.Add(device);

                    if(_scanCallback != null)
                        _scanCallback(device, rssi);
                }
            }
        }
	}
}
