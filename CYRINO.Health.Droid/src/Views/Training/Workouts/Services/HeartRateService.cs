/*
 * An Android service that is the platform side of workout sessions. Its constructor registers the
 * instance as the app-wide IWorkoutSessionService and IBLEService. Nearly every Bluetooth and
 * session call is forwarded to a HeartRateServiceCommon, or its QA mock outside production,
 * created in OnCreate. It adds the Android-only parts: GPS fixes become LocationDataModel values
 * for that common object, a foreground notification runs between StartWorkoutSession and
 * FinishWorkoutSession, and a TextToSpeech engine is published once it initializes. Because
 * _common is assigned only in OnCreate, forwarding members depend on Android having created the
 * service first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Support.Annotation;
using Android.Support.V4.Content;
using Android.Util;
using Java.Lang;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ILocationListener = CYRINO.Health.Core.Modules.Workouts.Services.ILocationListener;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Services
{
    [Service]
    public class HeartRateService : Service, IWorkoutSessionService, IBLEService, Android.Locations.ILocationListener, TextToSpeech.IOnInitListener
    {
        private const string HeartRateServiceNotificationChannelName = "Heart Rate Service";
        /// <summary>
        /// Channel id for the workout notification. GetNotificationChanel creates the channel under
        /// this id and returns it to the builder.
        /// </summary>
        private const string WorkoutRunningServiceId = "com.syrevia.interests.cybetix.chanel.running";
        private LocationManager _locationManager;
        private HeartRateBinder _binder;

        /// <summary>
        /// Created in OnCreate with this service as its init listener. Other code can resolve it
        /// only after OnInit reports success.
        /// </summary>
        TextToSpeech _synthesizer;
        HeartRateServiceCommon _common;
        /// <summary>
        /// Set from each started session. BuildIntent reads it to choose the launcher type and
        /// whether a profile key is sent.
        /// </summary>
        private bool _isWithoutHR;

        public HeartRateService()
        {
            // Registration happens at construction, so resolving either interface yields this
            // instance even before OnCreate has set up _common.
            Mvx.RegisterSingleton<IWorkoutSessionService>(this);
            Mvx.RegisterSingleton<IBLEService>(this);
        }

        /// <summary> 
        /// Called when the service is created
        /// </summary> 
        public override void OnCreate()
        {
            // Setup common
            if(AppSettings.AppConfiguration == Configurations.Prod)
            {
                // Prod talks to the real BLE manager. Every other configuration gets the QA mock,
                // handed the same manager.
                _common = new HeartRateServiceCommon(BluetoothLEManager.Current);
            }
            else
            {
                _common = new Core.Modules.QASettings.Services.HeartRateServiceCommonMock(BluetoothLEManager.Current);
            }

            // Setup our Location Client
            _locationManager = GetSystemService(Context.LocationService) as LocationManager;

            // Passing this service as the listener routes the engine's init result to OnInit
            // below.
            _synthesizer = new TextToSpeech(this, this);

            Logger.Debug("HR Service Created");
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <param name="intent">Intent.</param>
        /// <param name="flags">Flags.</param>
        /// <param name="startId">Start identifier.</param>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Android passes a null intent when it recreates a sticky service after killing it. In
            // that case the service stops itself.
            if(intent == null)
            {
                StopSelf();
            }

            Logger.Debug("HR Service Started");

            // Sticky asks Android to recreate the service if its process is killed while started.
            return StartCommandResult.Sticky;
        }

        /// <summary>
        /// Binds the specified intent.
        /// </summary>
        /// <returns>The bind.</returns>
        /// <param name="intent">Intent.</param>
        public override IBinder OnBind(Intent intent)
        {
            Logger.Debug("HR Service Bound");

            if(_binder == null)
            {
                // One binder is created on first bind and returned for every later bind.
                _binder = new HeartRateBinder(this);
            }

            return _binder;
        }

        /// <summary>
        /// Called when the service is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            Logger.Debug("HR Service Destroyed");
            // Bluetooth is disconnected and the speech engine released before the base class
            // finishes teardown.
            _common.Disconnect();
            _synthesizer.Stop();
            _synthesizer.Shutdown();
            base.OnDestroy();
        }

        /// <summary>
        /// Builds the intent the workout notification opens. LauncherView receives the launcher
        /// type as an int and a JSON CardioTrackingLauncherParameter with the active session's
        /// workout id, profile key and TrackRoute value. Without heart rate, the profile key is
        /// sent as an empty string.
        /// </summary>
        public async Task<Intent> BuildIntent()
        {
            var intent = new Intent(Application.Context, typeof(LauncherView));

            NotificationLauncherType type;
            string launcherData;

            // This is reached from StartServiceInForeground, which StartWorkoutSession launches
            // only after _common has started the session.
            var sessionModel = await ActiveSessionController.GetSessionModel();

            if(_isWithoutHR)
            {
                type = NotificationLauncherType.CardioWorkoutWithoutHr;

                launcherData = JsonConvert.SerializeObject(new CardioTrackingLauncherParameter(
                    sessionModel.DbData.WorkoutId, 
                    string.Empty, 
                    sessionModel.TrackRoute));
            }
            else
            {                
                type = NotificationLauncherType.CardioWorkoutWithHr;

                launcherData = JsonConvert.SerializeObject(new CardioTrackingLauncherParameter(
                    sessionModel.DbData.WorkoutId,
                    sessionModel.Profile?.DBKey,
                    sessionModel.TrackRoute));
            }            

            // Send along the type so we know what view to create
            intent.PutExtra("NotificationLauncherType", (int)type);
            
            // Pass in parameter for the view
            intent.PutExtra("LauncherViewData", launcherData);
            // NewTask lets the launcher activity start from a service context rather than from an
            // activity.
            intent.AddFlags(ActivityFlags.NewTask);

            return intent;
        }

        /// <summary>
        /// Not awaited by StartWorkoutSession, so the session controller is returned before the
        /// notification exists.
        /// </summary>
        private async Task StartServiceInForeground()
        {
            // Request code 0 with CancelCurrent replaces any earlier matching pending intent, so
            // the notification carries the current session's data.
            var notification = new Notification.Builder(this)
                .SetContentIntent(PendingIntent.GetActivity(this, 0, await BuildIntent(), PendingIntentFlags.CancelCurrent))
                .SetSmallIcon(Resource.Drawable.notificationBarIcon)
                .SetContentTitle("FitZone")
                .SetContentText("Workout Started");

            // Android 8 and later require a channel. On older versions none is set.
            if(Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var chanel = GetNotificationChanel();
                notification.SetChannelId(chanel);
            }

            var notificationToSend = notification.Build();

            using(var handler = new Android.OS.Handler())
            {
                // StartForeground is queued on a Handler bound to the current thread's looper
                // instead of being called inline, using a fixed notification id.
                handler.Post(() => StartForeground(123, notificationToSend));
            }
        }

        [RequiresApi(Api = 26)]
        private string GetNotificationChanel()
        {
            // Creating a channel whose id already exists does not add a second one, so this runs
            // on every start without duplicating channels.
            var channel = new NotificationChannel(WorkoutRunningServiceId, HeartRateServiceNotificationChannelName, NotificationImportance.High);

            channel.EnableVibration(true);
            // Public visibility shows the full notification on the lock screen.
            channel.LockscreenVisibility = NotificationVisibility.Public;
            channel.LightColor = (int) Android.Graphics.Color.Green;

            (GetSystemService(Context.NotificationService) as NotificationManager).CreateNotificationChannel(channel);

            return WorkoutRunningServiceId;
        }

        public void StopServiceInForeground()
        {
            // Passing true also removes the notification posted by StartForeground.
            StopForeground(true);
        }

        #region ILocationListener

        /// <summary>
        /// Called when the location changes.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            // GetLastKnownLocation may return null, for example before any GPS fix, and that case
            // is dropped here.
            if(location != null)
            {
                _common.LocationChanged(GetLocationDataModel(location));
            }
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        private LocationDataModel GetLocationDataModel(Location location)
        {
            // Location.Time is milliseconds since the Unix epoch, so adding it to the epoch gives
            // the fix time in UTC. A Time of 90000 lands 1 minute 30 seconds after the epoch.
            return new LocationDataModel
            {
                Latitude = location.Latitude,
                Longitude = location.Longitude,
                HasAccuracy = location.HasAccuracy,
                Accuracy = location.Accuracy,
                Speed = location.Speed,
                TimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(location.Time)
            };
        }

        #endregion
        #region IGooglePlayServicesClientConnectionCallbacks

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
        }

        /// <summary>
        /// Called when the location client is connected.
        /// </summary>
        /// <param name="p0">P0.</param>
        public void OnConnected(Bundle p0)
        {
            Logger.Debug("LocationClient Connected.");
            // GPS updates start as soon as a location client reports a connection.
            RequestLocationUpdates();
        }

        /// <summary>
        /// Called when the location client is disconnected.
        /// </summary>
        public void OnDisconnected()
        {
            Logger.Debug("LocationClient Disconnected.");
        }

        #endregion

        #region IWorkoutSessionService

        public IWorkoutSessionController StartWorkoutSession(ZoneWorkoutSessionModel workoutSession, ILocationListener listener)
        {
            // Stored before the notification is built, because BuildIntent reads it.
            _isWithoutHR = workoutSession.IsWithoutHeartRate;
            // RequestLocationUpdates is handed to the common object, which decides when GPS
            // updates begin.
            var result = _common.StartWorkoutSession(workoutSession, listener, RequestLocationUpdates);
            
            TaskHelper.RunNotAwaited(StartServiceInForeground());
            return result;
        }
        
        public WorkoutSessionResult FinishWorkoutSession(bool isCancelled = false)
        {
            // Location updates are removed first, so no fix reaches the common object while it
            // closes the session.
            RemoveLocationUpdates();
            // If _common is null the result is null, yet the foreground state is still dropped.
            var result = _common?.FinishWorkoutSession(isCancelled);            
            StopServiceInForeground();

            return result;
        }
        
        public IWorkoutSessionController ActiveSessionController => _common.ActiveSessionController;

        #endregion
        #region IBLEService

        public void SetListener(IBLEListener listener)
        {
            _common.SetListener(listener);
        }

        public void ClearListener()
        {
            _common.ClearListener();
        }

        /// <summary>
        /// Scans for devices.
        /// </summary>
        public void ScanForDevices(DeviceModel device = null)
        {
            _common.ScanForDevices(device);
        }

        /// <summary>
        /// Connects the specified device name.
        /// </summary>
        public void Connect(DeviceModel device)
        {
            _common.Connect(device);
        }

        /// <summary>
        /// Gets list of known devices around.
        /// </summary>
        public List<DeviceModel> GetKnownDevices()
        {
            return _common.GetKnownDevices();
        }

        /// <summary>
        /// The first known device with status Connected, or null when none is connected.
        /// </summary>
        public DeviceModel ConnectedDevice => _common.GetKnownDevices().Find(x => x.Status == DeviceStatus.Connected);

        /// <summary>
        /// Disconnects from the device.
        /// </summary>
        public void Disconnect()
        {
            _common.Disconnect();
        }

        /// <summary>
        /// We have found a device we are going to start subscribing to HR updates.
        /// </summary>
        public void StartHeartRateMonitoring()
        {
            // Monitoring starts in the background, and this returns before the subscription
            // completes.
            TaskHelper.RunNotAwaited(_common.StartHeartRateMonitoring());
        }

        public void StopHeartRateMonitoring()
        {
            _common.StopHeartRateMonitoring();
        }

        public void StopScanning()
        {
            _common.StopScanning();
        }

        #endregion

        #region Location Services

        /// <summary>
        /// Called when the Client wants to request location updates.
        /// 
        /// This is also called when we want to start the location updates after we find removed the updates before.
        /// </summary>
        private void RequestLocationUpdates(bool b = false)
        {
            var provider = LocationManager.GpsProvider;

            // Only the GPS provider is used. If it is disabled, nothing is requested and no
            // locations arrive.
            if(_locationManager.IsProviderEnabled(provider))
            {
                // The cached last fix is delivered first, so the session gets a position before
                // the first live update.
                OnLocationChanged(_locationManager.GetLastKnownLocation(provider));
                // Updates come at most every 2000 ms and only after moving at least 1 metre.
                _locationManager.RequestLocationUpdates(provider, 2000, 1, this);
            }
        }

        /// <summary>
        /// Requests that we remove the location updates.
        /// </summary>
        private void RemoveLocationUpdates()
        {
            // Does nothing if OnCreate obtained no LocationManager.
            _locationManager?.RemoveUpdates(this);
        }

        #endregion
        #region TextToSpeech

        public void OnInit([GeneratedEnum] OperationResult status)
        {
            Logger.Debug("OnInit=" + status);
            // Only a successfully initialized engine is published. Until then Speech resolves no
            // TextToSpeech and stays silent.
            if(status == OperationResult.Success)
            {
                Mvx.RegisterSingleton(typeof(TextToSpeech), _synthesizer);
            }
        }

        public void ClearLocationListener()
        {
            _common.ClearLocationListener();
        }

        public void UpdateLocationListener(ILocationListener listener)
        {
            _common.UpdateLocationListener(listener);
        }

        #endregion
    }
}
