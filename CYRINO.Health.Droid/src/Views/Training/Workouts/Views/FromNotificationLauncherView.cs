/*
 * Translucent, title-less activity that runs the base activity's creation and then finishes at
 * once, so it leaves no screen of its own.
 */
using Android.App;
using Android.Content.PM;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    [Activity(Theme = "@android:style/Theme.Translucent.NoTitleBar")]
    public class FromNotificationLauncherView : BaseAlbevanActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            
            // Finish is called right after base creation, so nothing else runs in this activity.
            Finish();
        }
    }
}
