/*
 * Posts and cancels local notifications through Android's NotificationManager. Notify builds a
 * native notification from a LocalNotification and attaches a pending intent that opens
 * LauncherView with launcher type 2 and the notification's LauncherParameter as JSON. It then adds
 * the default sound and posts the notification under its Id. A later Notify with the same Id
 * replaces it, and CancelNotification with that Id removes it. On Android 8 and later every
 * notification goes through one high-importance channel, created when needed.
 */
using CYRINO.Health.Core.LocalNotifications;
using MvvmCross.Platform.Droid.Platform;
using CYRINO.Health.Core.Modules;
using Android.Content;
using Newtonsoft.Json;
using Android.App;
using Android.OS;
using MvvmCross.Platform;
using Android.Support.Annotation;
using Android.Graphics;
using Android.Media;
using Android.Support.V4.App;
using Android.Support.V4.Content;


namespace CYRINO.Health.Droid.Views.Training.Workouts.Services
{
    public class LocalNotificationService: ILocalNotificationService
    {
        private const string HeartRateServiceNotificationChanelName = "Heart Rate Service";
        private const string HeartRateDeviceDisconnectedServiceId = "com.syrevia.interests.cybetix.chanel.devicedisconnected";

        public void Notify(LocalNotification notification)
        {     
            var nativeNotification = CreateNativeNotification(notification);

            var notificationManager = GetNotificationManager();

            var intent = new Intent(Application.Context, typeof(LauncherView));

            // Serialized so LauncherView can rebuild the parameter from the LauncherViewData
            // extra.
            var launcherData = JsonConvert.SerializeObject(notification.LauncherParameter);

            // Send along the type so we know what view to create
            intent.PutExtra("NotificationLauncherType", 2);

            // Pass in parameter for the view
            intent.PutExtra("LauncherViewData", launcherData);
            intent.AddFlags(ActivityFlags.NewTask);

            // Every notification uses request code 0 with CancelCurrent, so the pending intent
            // made here replaces any earlier matching one.
            var pendingItent = PendingIntent.GetActivity(Application.Context, 0, intent, PendingIntentFlags.CancelCurrent);

            nativeNotification.ContentIntent = pendingItent;
            // Set on the built notification. On Android 8 and later the channel's settings govern
            // sound instead.
            nativeNotification.Sound = Android.Provider.Settings.System.DefaultNotificationUri;

            // Send the notification
            notificationManager.Notify(notification.Id, nativeNotification);
        }

        public void CancelNotification(int notificationId)
        {
            GetNotificationManager().Cancel(notificationId);
        }

        private NotificationManager GetNotificationManager()
        {
            return Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
        }

        protected Notification CreateNativeNotification(LocalNotification notification)
        {
            // Instantiate the builder and set notification elements:
            var builder = new Notification.Builder(Application.Context)
                    .SetContentTitle(notification.Title)
                    .SetContentText(notification.Text)
                    .SetSmallIcon(Resource.Drawable.notificationBarIcon);

            // Build the notification:
            if(Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // From Android 8 the channel decides importance. IsHighPriorityAndroid is honoured
                // only on older versions, where priority 1 means high.
                var chanel = GetNotificationChanel();
                builder.SetChannelId(chanel);
            }
            else if(notification.IsHighPriorityAndroid)
            {
                builder.SetPriority(1);
            }

            return builder.Build();
        }

        [RequiresApi(Api = 26)]
        private string GetNotificationChanel()
        {
            // Re-creating an existing channel id does not add another channel, so this is called
            // for every notification.
            var channel = new NotificationChannel(HeartRateDeviceDisconnectedServiceId, HeartRateServiceNotificationChanelName, NotificationImportance.High);

            channel.EnableVibration(true);
            // Private visibility hides the notification's content on a secure lock screen.
            channel.LockscreenVisibility = NotificationVisibility.Private;
            channel.LightColor = (int) Color.Green;

            GetNotificationManager().CreateNotificationChannel(channel);

            return HeartRateDeviceDisconnectedServiceId;
        }

        public void CancelAllNotifications()
        {
            // Removes every notification the app has posted, not only those sent through this
            // class.
            GetNotificationManager().CancelAll();
        }
    }
}
