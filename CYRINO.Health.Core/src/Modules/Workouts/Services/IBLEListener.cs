/*
 * Declares the callbacks for BLE events: a device is discovered, a device's status changes, a
 * heart-rate reading arrives, and scanning starts or stops. An implementation is handed to
 * IBLEManager.SetEventsListener or IBLEService.SetListener.
 */
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public interface IBLEListener
    {
        #region Public Methods

        void OnDeviceDiscovered(DeviceModel device);

        void OnDeviceStatusChanged(DeviceModel device);

        void OnHeartRateUpdateRecived(HeartRateData details);

        void OnScanStatusChanged(bool isScanning);

        #endregion Public Methods
    }
}
