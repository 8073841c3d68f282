/*
 * Entry activity that shows the splash layout while MvvmCross starts. It also answers view intents
 * with any of three custom URI schemes. When it is not the root of its task it finishes itself,
 * and the first navigation is guarded to run at most once per instance.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views
{
    [Activity(MainLauncher = true,
              NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.Splash")]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, DataScheme = "cybetix")]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, DataScheme = "amp-app-id-placeholder-1" )]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, DataScheme = "amp-app-id-placeholder-2" )]
    public class SplashScreen : MvxSplashScreenAppCompatActivity
    {
        // Set after the base navigation has run, so later calls to TriggerFirstNavigate are
        // ignored.
        private bool _firstNavigationWasTriggered;

        public SplashScreen() : base(Resource.Layout.activity_splashscreen)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // IsTaskRoot is false when another activity is below this one in the task, which is
            // the case when it is launched into a task that is already running.
            if (!IsTaskRoot)
            {
                Finish();
            }
        }

        // Only the first call on this instance reaches the base navigation.
        protected override void TriggerFirstNavigate()
        {
            if (!_firstNavigationWasTriggered)
            {
                base.TriggerFirstNavigate();
                _firstNavigationWasTriggered = true;
            }
        }
    }
}
