using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Workouts.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// Declares the BLE service: setting and clearing an IBLEListener, scanning, connecting and
    /// disconnecting, starting and stopping heart-rate monitoring, and listing known devices.
    /// ScanForDevices takes an optional DeviceModel that defaults to null, and ConnectedDevice is
    /// read-only.
    /// </summary>
    public interface IBLEService
    {
        #region Public Methods

        void SetListener(IBLEListener listener);

        void ClearListener();

        void ScanForDevices(DeviceModel device = null);

        void StopScanning();

        void Connect(DeviceModel device);

        void Disconnect();

        void StartHeartRateMonitoring();

        void StopHeartRateMonitoring();

        List<DeviceModel> GetKnownDevices();

        #endregion Public Methods

        DeviceModel ConnectedDevice { get; }
    }
}
