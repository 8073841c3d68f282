/*
 * Checks that a cardio tracking view model posts a heart-rate-monitor notification only when the
 * workout is started, background mode is on and the device status becomes Disconnected. Each case
 * builds a fresh view model through Tracking, feeds it a device status through Drop, and reads the
 * static Posted list of the notification manager.
 */
using Android.App;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Views.Training.Workouts.Services;
using Xunit;

namespace Droid.Training.Tests
{
    /// <summary>
    /// A heart-rate monitor that drops during a cardio workout posts a local notification
    /// through the app's LocalNotificationService into the Android notification manager.
    /// </summary>
    public class DisconnectNotificationTests
    {
        private static CardioTrackingTabViewModel Tracking(bool started, bool inBackground)
        {
            // Only the notification service is a real object; the other five constructor arguments
            // are null.
            var tracking = new CardioTrackingTabViewModel(new LocalNotificationService(), null, null, null, null, null)
            {
                IsStarted = started,
                SessionModel = new ZoneWorkoutSessionModel
                {
                    WorkoutTemplate = new ZoneWorkoutTemplateModel { Id = 7 },
                    Profile = new MetabolicProfileModel { DBKey = "profile" }
                }
            };
            // Background mode is entered by executing RunInBackgroundModeCommand with a null
            // parameter.
            if (inBackground)
                tracking.RunInBackgroundModeCommand.Execute(null);
            return tracking;
        }

        /// <summary>
        /// Passes a device that carries nothing but the given status.
        /// </summary>
        private static void Drop(CardioTrackingTabViewModel tracking, DeviceStatus status) =>
            tracking.OnDeviceStatusChanged(new DeviceModel { Status = status });

        [Fact]
        public void AMonitorDropNotifiesOnce_OnlyForAStartedWorkoutInTheBackground()
        {
            AppRes.Platform = PlatformType.Android;
            // Posted is static, so it is emptied before any case runs.
            NotificationManager.Posted.Clear();

            // A started workout in the foreground and an unstarted one in the background both post
            // nothing.
            Drop(Tracking(started: true, inBackground: false), DeviceStatus.Disconnected);
            Drop(Tracking(started: false, inBackground: true), DeviceStatus.Disconnected);
            Assert.Empty(NotificationManager.Posted);

            var tracking = Tracking(started: true, inBackground: true);
            Drop(tracking, DeviceStatus.Disconnected);
            // Only the started background workout posts, and it posts exactly one notification
            // with the reconnect prompt.
            Assert.Equal("Heart Rate Monitor Connection Lost: Tap to Reconnect", Assert.Single(NotificationManager.Posted).Value.ToString());

            // Clearing the list here means the next assertion sees only what NotFound posts on the
            // same view model, which is nothing.
            NotificationManager.Posted.Clear();
            Drop(tracking, DeviceStatus.NotFound);
            Assert.Empty(NotificationManager.Posted);
        }
    }
}
