/*
 * Hosts the start screen carousel: a pager with the fading page transformer, plus a page
 * indicator. On resume, a pending log-out flag is consumed once and runs the view model's
 * get-started command. Pressing back launches AcquireLegalConsentView with an Exit extra and
 * finishes this activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Main.ViewModels.StartScreen;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.ViewPagerIndicator;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main;
using MvvmCross.Core.ViewModels;
using static Android.App.ActionBar;

namespace CYRINO.Health.Droid.Views.StartScreen
{
    [MvxViewFor(typeof(StartScreenViewModel))]
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    public class StartScreenView : BaseAlbevanActivity<StartScreenViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.StartScreenView);
			var viewPager = FindViewById<BindableViewPager>(Resource.Id.viewpager);
			// Passing false keeps the normal drawing order of the pages.
			viewPager.SetPageTransformer(false, new StartScreenCarouselPageTransformer());

			var indicator = FindViewById<ViewPagerIndicator>(Resource.Id.indicator);
			// The indicator follows the same pager, so its position matches the transformed pages.
			indicator.SetViewPager(viewPager);

		}

		protected override void OnResume()
        {
            base.OnResume();

            if (AppSettings.LogOut)
            {
                // Cleared before the command runs, so a later resume does not repeat it.
                AppSettings.LogOut = false;
                ViewModel.GetStartedCommand.Execute(null);
            }
        }

		public override void OnBackPressed()
		{
            var authActivity = new Intent(this, typeof(AcquireLegalConsentView));

            // Clears all activities in stack including itself
            authActivity.SetFlags(Android.Content.ActivityFlags.ClearTop | Android.Content.ActivityFlags.ClearTask);
            authActivity.PutExtra("Exit", true);
            StartActivity(authActivity);
            Finish();

            base.OnBackPressed();
		}
	}
}
