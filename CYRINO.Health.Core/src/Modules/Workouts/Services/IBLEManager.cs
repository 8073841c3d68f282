using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Workouts.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// Declares BLE device control: listing known devices, registering one IBLEListener, starting
    /// and stopping a scan, and connecting to a given DeviceModel. DisconnectDevice takes no
    /// argument, and heart-rate updates are switched on or off through a single bool.
    /// </summary>
    public interface IBLEManager
    {
        #region Public Methods

        List<DeviceModel> GetKnownDevices();

        void SetEventsListener(IBLEListener listener);

        void StartScanningForDevices();

        void StopScanningForDevices();

        void ConnectToDevice(DeviceModel device);

        void DisconnectDevice();

        void SubscribeForHeartRateUpdate(bool enable);

        #endregion Public Methods
    }
}
