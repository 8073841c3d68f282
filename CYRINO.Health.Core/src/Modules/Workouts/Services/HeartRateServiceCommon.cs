/*
 * Sits between the BLE manager and a single client listener. It registers itself as the manager's
 * only event listener and forwards scan, discovery, status and heart-rate events to the client. It
 * also owns the current workout session controller: heart-rate and location updates are recorded
 * into an active session, and device status changes can pause it or trigger reconnection. Starting
 * and finishing sessions publishes CardioWorkoutEventsMessage through the MvvmCross messenger. The
 * shared state is _session, the client listeners and _savedDevice, which is set by ScanForDevices
 * and read on discovery.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Workouts.Controller;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Models;
using System;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public class HeartRateServiceCommon : IBLEListener
    {
        private readonly IBLEManager _bleManager;
        private WorkoutSessionController _session;
        private IBLEListener _clientListener;
        private ILocationListener _clientLocationListener;
        /// <summary>
        /// Device to connect automatically when a scan discovers its address; set on each
        /// ScanForDevices call, null meaning no auto-connect.
        /// </summary>
        private DeviceModel _savedDevice;

        public HeartRateServiceCommon(IBLEManager bleManager)
        {
            _session = null;
            _bleManager = bleManager;
            // From here on, every BLE callback reaches this object first, and it decides what the
            // client listener sees.
            _bleManager.SetEventsListener(this);
        }

        public IWorkoutSessionController ActiveSessionController
        {
            get
            {
                // A finished or never-started controller is reported as null, so callers get only
                // a live session.
                return (_session == null || !_session.IsActive) ? null : _session;
            }
        }

        /// <summary>
        /// Only one client listener is held; setting another replaces the previous one.
        /// </summary>
        public void SetListener(IBLEListener listener)
        {
            if (_clientListener == listener)
                return;

            _clientListener = null;
            _clientListener = listener;
        }

        public void ClearListener()
        {
            _clientListener = null;
        }

        public void ClearLocationListener()
        {
            _clientLocationListener = null;
        }

        public void UpdateLocationListener(ILocationListener listener)
        {
            _clientLocationListener = listener;
        }

        /// <summary>
        /// Order: store the location listener, request location updates for route-tracked workouts,
        /// finish any active session, then build a new controller from container-resolved services,
        /// start it and publish Started with its key and template id.
        /// </summary>
        public IWorkoutSessionController StartWorkoutSession(ZoneWorkoutSessionModel workoutSession, ILocationListener listener, Action<bool> requestLocationUpdates)
        {
            _clientLocationListener = listener;
            if (workoutSession.TrackRoute)
            {
                requestLocationUpdates.Invoke(false);
            }

            if (_session != null && _session.IsActive)
            {
                // The replaced session's result is discarded, and no Finished or Canceled message
                // is published for it.
                _session.Finish();
            }

            _session = new WorkoutSessionController(Mvx.Resolve<IWorkoutDataManager>(),
                                                    Mvx.Resolve<ISettingsService>(),
                                                    Mvx.Resolve<ITimer>());

            var key = _session.StartNewSession(workoutSession);
            var message = new CardioWorkoutEventsMessage(this, key, workoutSession.WorkoutTemplateId, CardioWorkoutEventsMessage.SessionState.Started);
            Mvx.Resolve<IMvxMessenger>().Publish(message);

            return _session;
        }

        /// <summary>
        /// Returns null with no message when no session is active. isCancelled only selects the
        /// published state; the session is finished the same way in both cases.
        /// </summary>
        public WorkoutSessionResult FinishWorkoutSession(bool isCancelled)
        {
            WorkoutSessionResult result = null;

            if (_session != null && _session.IsActive)
            {
                result = _session.Finish();
                var message = new CardioWorkoutEventsMessage(this, result.LocalKey, result.TemplateId, isCancelled ? CardioWorkoutEventsMessage.SessionState.Canceled : CardioWorkoutEventsMessage.SessionState.Finished);
                Mvx.Resolve<IMvxMessenger>().Publish(message);
            }

            return result;
        }

        /// <summary>
        /// Applies session reactions first, then forwards the status to the client listener, except
        /// for Disconnected during an active session, which returns early after the reconnect
        /// attempt.
        /// </summary>
        public void OnDeviceStatusChanged(DeviceModel device)
        {
            switch (device.Status)
            {
                case DeviceStatus.Disconnected:
                    if (_session != null && _session.IsActive)
                    {
                        ReconnectToHRMonitor();
                        return;
                    }
                    break;
                case DeviceStatus.Connected:
                    if (_session != null && _session.IsActive)
                    {
                        // Started without awaiting, so this callback does not wait for the
                        // subscription.
                        TaskHelper.RunNotAwaited(StartHeartRateMonitoring());
                    }
                    break;
                case DeviceStatus.NotFound:
                case DeviceStatus.DisconnectedManual:
                    if (_session != null && _session.IsActive)
                    {
                        // A paused session is not told about the loss again; the flag passes
                        // whether the disconnect was manual.
                        if (!_session.IsPaused)
                        {
                            _session.DeviceDisconnected(device.Status == DeviceStatus.DisconnectedManual);
                        }

                        // The service pauses the session itself only when no client listener is
                        // set.
                        if (_clientListener == null)
                        {
                            _session.Pause();
                        }
                    }
                    break;

                case DeviceStatus.NotSupported:
                    if (_session != null && _session.IsActive && _clientListener == null)
                    {
                        _session.Pause();
                    }
                    break;
                default:
                    break;
            }

            if (_clientListener != null)
            {
                _clientListener.OnDeviceStatusChanged(device);
            }
        }

        public virtual async Task StartHeartRateMonitoring()
        {
            _bleManager.SubscribeForHeartRateUpdate(true);
        }

        public virtual void StopHeartRateMonitoring()
        {
            _bleManager.SubscribeForHeartRateUpdate(false);
        }

        public void ReconnectToHRMonitor()
        {
            var device = Mvx.Resolve<IBleDeviceService>().GetBleDevice();
            if (device != null)
            {
                _bleManager.ConnectToDevice(device);
                // Nothing happens when no device is stored through IBleDeviceService.
                CYRINO.Mobile.Util.Logger.Debug("HR Service Reconnecting to " + device.Name);
            }
        } 

        public void OnHeartRateUpdateRecived(HeartRateData details)
        {
            if (_session != null && _session.IsActive && !_session.IsPaused)
            {
                // The session may adjust the rate, and the client receives the value it returns.
                // While paused or without a session, the raw rate is passed through.
                int reportedRate = _session.NewHeartRateRecord(details.Rate);
                details.Rate = reportedRate;
            }
            _clientListener?.OnHeartRateUpdateRecived(details);
        }

        public void OnScanStatusChanged(bool isScanning)
        {
            if (_clientListener != null)
            {
                _clientListener.OnScanStatusChanged(isScanning);
            }
        }

        public void OnDeviceDiscovered(DeviceModel device)
        {
            _clientListener?.OnDeviceDiscovered(device);

            // Discovery is forwarded first, then a case-sensitive address match with the saved
            // device starts a connection. _savedDevice stays set until the next scan call.
            if (_savedDevice != null && String.Compare(_savedDevice.Address, device.Address) == 0)
            {
                _bleManager.ConnectToDevice(_savedDevice);
            }
        }

        public void Disconnect()
        {
            _bleManager.DisconnectDevice();
        }

        /// <summary>
        /// Passing null scans without connecting automatically.
        /// </summary>
        public void ScanForDevices(DeviceModel device = null)
        {
            _savedDevice = device;
            _bleManager.StartScanningForDevices();
        }

        public void Connect(DeviceModel device)
        {
            _bleManager.ConnectToDevice(device);
        }

        public virtual List<DeviceModel> GetKnownDevices()
        {
            return _bleManager.GetKnownDevices();
        }

        public DeviceModel ConnectedDevice
        {
            get
            {
                List<DeviceModel> deviceList = GetKnownDevices();
                // Queries the manager on every read and returns the first known device with
                // Connected status, or null.
                return deviceList.Find(x => (x.Status == DeviceStatus.Connected));
            }
        }

        public void StopScanning()
        {
            _bleManager.StopScanningForDevices();
        }

        public void LocationChanged(LocationDataModel locationData)
        {
            // Any exception from logging or recording is caught and dropped, so the BLE-side
            // caller does not receive it.
            try
            {
                Logger.Debug("New location update receaved " + locationData.Latitude + " " + locationData.Longitude);
                if (_session != null && _session.IsActive)
                {
                    _session.NewLocationRecord(locationData, _clientLocationListener);
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
