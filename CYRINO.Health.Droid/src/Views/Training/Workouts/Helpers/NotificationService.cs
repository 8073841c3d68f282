/*
 * Shows a simple text notification through the system NotificationManager, using the application
 * context captured when the service is created.
 */
using CYRINO.Health.Droid;
using CYRINO.Health.Core.Modules.Workouts.Services;
using Android.Support.V4.App;
using Android.Content;
using Android.App;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Helpers
{
    public class NotificationService : INotificationService
    {
        private Context _context;

        public NotificationService()
        {
            _context = Android.App.Application.Context;
        }

        public void ShowMessage(string title, string message)
        {
            // The small icon is the app's notification bar drawable, as for the other notifications.
            NotificationCompat.Builder builder = new NotificationCompat.Builder(_context)
                                                .SetContentTitle(title)
                                                .SetSmallIcon(Resource.Drawable.notificationBarIcon)
                                                .SetContentText(message);

            NotificationManager manager = _context.GetSystemService(Context.NotificationService) as NotificationManager;
            // A fixed tag and id 0 are used every time, so a new message replaces the one already
            // shown instead of adding another.
            manager.Notify("", 0, builder.Build());
        }
    }
}
