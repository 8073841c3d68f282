/*
 * Data holder for one scheduled local notification: id, title, body text, fire time, launch
 * action, an Android heads-up flag and cardio-tracking launch parameters, which start as a new
 * instance rather than null.
 */
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using System;
namespace CYRINO.Health.Core.LocalNotifications
{
    public class LocalNotification
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public DateTime NotifyTime { get; set; }

        public CardioTrackingLauncherParameter LauncherParameter { get; set; } = new CardioTrackingLauncherParameter();

        /// <summary>
        /// Android Specific
        /// Sets the Heads Up Notification to visible
        /// </summary>
        public bool IsHighPriorityAndroid { get; set; }

        public string LaunchAction { get; set; }
    }
}
