using System;
using System.Collections.Generic;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.OS;
using System.Linq;
using Android.Runtime;
using static CYRINO.Health.Core.Constants;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    /// <summary>
    /// Scan callback lollipop.
    /// </summary>
    public class ScanCallbackLollipop : Android.Bluetooth.LE.ScanCallback, IDiscoveredDevices
    {
        private Action<BluetoothDevice, int> _scanCallback;

        private List<BluetoothDevice> _discoveredDevices;

        public List<BluetoothDevice> DiscoveredDevices => _discoveredDevices;

        /// <summary>
        /// Parsed once so each scan result is compared against the same UUID value.
        /// </summary>
        ParcelUuid _heartRateParcelUuid = ParcelUuid.FromString(ServiceUUIDString);

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanCallbackLollipop"/> class.
        /// </summary>
        public ScanCallbackLollipop()
        {
            _discoveredDevices = new List<BluetoothDevice>();
        }

        /// <summary>
        /// Setups for new scanning.
        /// </summary>
        /// <param name="scanCallback">Scan callback.</param>
        public void SetupForNewScanning(Action<BluetoothDevice, int> scanCallback)
        {
            _scanCallback = scanCallback;

            // Clearing lets devices found in an earlier scan be reported again.
            _discoveredDevices.Clear();
        }

        /// <summary>
        /// Handles the scan result.
        /// </summary>
        /// <param name="result">Result.</param>
        private void HandleScanResult(ScanResult result)
        {
            // Check to see if the device alreay exists in our list
            if(!_discoveredDevices.Any(d => BleHelper.IsSameDevices(d, result.Device)))
            {
                // ScanRecord gives the advertised service UUIDs already parsed; the list is null
                // when the device advertises none.
                var uuidArray = result.ScanRecord.ServiceUuids;
                if(uuidArray != null && uuidArray.Any(pUuid => pUuid.Uuid.CompareTo(_heartRateParcelUuid.Uuid) == 0))
                {
                    _discoveredDevices.Add(result.Device);

                    _scanCallback?.Invoke(result.Device, result.Rssi);
                }
            }
        }

        /// <summary>
        /// Raises the batch scan results event.
        /// </summary>
        /// <param name="results">Results.</param>
        public override void OnBatchScanResults(IList<ScanResult> results)
        {
            base.OnBatchScanResults(results);

            // Batched results go through the same check, so devices already seen are skipped.
            foreach(var result in results)
            {
                HandleScanResult(result);
            }
        }

        /// <summary>
        /// Raises the scan failed event.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        public override void OnScanFailed([GeneratedEnum] ScanFailure errorCode)
        {
            base.OnScanFailed(errorCode);
        }

        /// <summary>
        /// Raises the scan result event.
        /// </summary>
        /// <param name="callbackType">Callback type.</param>
        /// <param name="result">Result.</param>
        public override void OnScanResult([GeneratedEnum] ScanCallbackType callbackType, ScanResult result)
        {
            base.OnScanResult(callbackType, result);

            HandleScanResult(result);
        }
    }
}
