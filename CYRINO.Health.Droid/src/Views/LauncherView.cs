/*
 * Activity opened from notifications. It reads a launcher type and a JSON payload from its intent,
 * navigates to the matching cardio tracking screen, and then finishes itself. The heart-rate and
 * device-disconnected types both open the tracking tab, while the type without heart rate opens
 * its own screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Extensions;
using Newtonsoft.Json;
using MvvmCross.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace CYRINO.Health.Droid.Views
{
    [Activity(Label = "LauncherView")]
    public class LauncherView : MvxAppCompatActivity
    {
        /// <summary>
        /// Intent extra key holding the NotificationLauncherType as an int.
        /// </summary>
        public const string ExtraKey = "NotificationLauncherType";
        /// <summary>
        /// Intent extra key holding the JSON-serialized CardioTrackingLauncherParameter.
        /// </summary>
        public const string ExtraDataKey = "LauncherViewData";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // int.MinValue stands for an absent extra, so navigation happens only when the type is
            // present and the data is not empty.
            var launcherTypeInt = Intent.GetIntExtra(ExtraKey, int.MinValue);

            var data = Intent.GetStringExtra(ExtraDataKey);

            if (launcherTypeInt != int.MinValue && !data.IsEmpty())
            {
                // The cast does not check that the value is a defined member, and any unmatched
                // value falls through to default without navigating.
                var launcherType = (NotificationLauncherType)launcherTypeInt;

                var navigatonService = Mvx.Resolve<IAlbevanNavigationService>();

                switch (launcherType)
                {
                    case NotificationLauncherType.CardioWorkoutWithHr:
                    case NotificationLauncherType.CardioWorkoutDeviceDisconected:
                        CardioTrackingLauncherParameter parameters = JsonConvert.DeserializeObject<CardioTrackingLauncherParameter>(data);

                        navigatonService.Navigate<Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout.CardioTrackingTabViewModel, CardioTrackingLauncherParameter>(parameters);

                        break;
                    case NotificationLauncherType.CardioWorkoutWithoutHr:
                        CardioTrackingLauncherParameter parametersWithoutHr = JsonConvert.DeserializeObject<CardioTrackingLauncherParameter>(data);

                        navigatonService.Navigate<Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout.CardioTrackingWithoutHRViewModel, CardioTrackingLauncherParameter>(parametersWithoutHr);
                        break;
                    default:
                        break;
                }
            }

            // Runs on every path, including missing extras or unmatched types, so the activity
            // closes after handing off.
            Finish();
        }
    }
}
