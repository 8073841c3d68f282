/*
 * Receives the bind result for the heart-rate Android service and makes it available to the shared
 * MvvmCross code. When the service connects, its instance is registered as the workout session
 * service and as the BLE service. A message then announces that it is ready, so other parts can
 * resolve it.
 */
using System;
using Android.Content;
using Android.OS;
using Java.Lang;
using CYRINO.Health.Core.Modules.Workouts.Services;

using CYRINO.Health.Droid.Views.Training.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    public class ServiceConnection : Java.Lang.Object, IServiceConnection
    {
        /// <summary>
        /// Created lazily on first access, so every bind uses the same connection object.
        /// </summary>
        private static ServiceConnection _instance;
        public static ServiceConnection Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServiceConnection();
                }

                return _instance;
            }
        }

        private ServiceConnection() { }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // The binder must be a HeartRateBinder from this process; it exposes the running
            // service object directly.
            HeartRateService heartRateService = (service as HeartRateBinder).Service;

            // One instance is registered under both interfaces, so both resolve to the same
            // running service.
            Mvx.RegisterSingleton<IWorkoutSessionService>(heartRateService);
            Mvx.RegisterSingleton<IBLEService>(heartRateService);

            // Publishing comes after registration, so subscribers that resolve the services when
            // they get the message already find them.
            if (Mvx.TryResolve(out IMvxMessenger messenger))
            {
                messenger.Publish(new HeartRateServiceInitializedMessage(this));
            }
        }

        /// <summary>
        /// Nothing is unregistered here, so the IoC container keeps the last service instance after
        /// a disconnect.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
        }
    }
}
