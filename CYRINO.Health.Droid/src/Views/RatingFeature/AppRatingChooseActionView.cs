/*
 * Shows a transparent, portrait-only prompt with three choices for rating the app and reports the
 * choice to the rating service. The service is resolved from the MvvmCross container when the
 * activity is constructed. The views are looked up in OnCreate, and click handlers are attached in
 * OnStart and detached in OnStop, so each start/stop pair leaves no handlers behind. Reject,
 * postpone and the back key record their result and close the activity with a fade. Rate records
 * success and opens the store listing when an application manager is registered.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Droid.Services;
using MvvmCross.Platform;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Droid.Views.RatingFeature
{
    /// <summary>
    /// NoHistory keeps the activity out of the back stack, so Android finishes it once the user
    /// leaves it, for example for the store opened by the rate button.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, 
              Theme = "@style/Theme.CybeTix.Transparent", NoHistory = true)]
    public class AppRatingChooseActionView : Main.BaseAlbevanActivity
    {
        #region Mvx Relatedthings

        private readonly IAndroidRequestRatingService _androidRequestRatingService;

        #endregion
        private ButtonX _rateBtn;
        private ButtonX _remindBtn;
        private TextView _noBtn;

        public override int? HomeIcon { get; } = Resource.Drawable.health_and_fitness_logo_no_title_1024px;

        public AppRatingChooseActionView()
        {
            // Resolving here means the service must be registered before Android constructs the
            // activity.
            _androidRequestRatingService = Mvx.Resolve<IAndroidRequestRatingService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TriStateRatingTypeChooser);

            _rateBtn = FindViewById<ButtonX>(Resource.Id.RateButton);
            _remindBtn = FindViewById<ButtonX>(Resource.Id.RemindButton);
            _noBtn = FindViewById<TextView>(Resource.Id.NoThanksButton);
        }

        protected  override void OnResume()
        {
            base.OnResume();

            this.OverridePendingTransition(Resource.Animation.anim_fade_in, Resource.Animation.anim_fade_out);
        }

        protected override void OnStart()
        {
            base.OnStart();

            _rateBtn.Click += RateBtnOnClick;
            _remindBtn.Click += RemindBtnOnClick;
            _noBtn.Click += NoBtnOnClick;

        }

        protected override void OnStop()
        {
            base.OnStop();

            _rateBtn.Click -= RateBtnOnClick;
            _remindBtn.Click -= RemindBtnOnClick;
            _noBtn.Click -= NoBtnOnClick;
        }

        private void NoBtnOnClick(object sender, System.EventArgs eventArgs)
        {
            _androidRequestRatingService.SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult.Reject);

            DoFinish();
        }

        private void RemindBtnOnClick(object sender, System.EventArgs eventArgs)
        {
            _androidRequestRatingService.SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult.Postpone);
            DoFinish();
        }

        private void RateBtnOnClick(object sender, System.EventArgs eventArgs)
        {
            _androidRequestRatingService.SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult.SuccessRate);
            // Success is recorded even when no IApplicationManager is registered and the store is
            // not opened.
            if (Mvx.TryResolve(out IApplicationManager applicationManager))
            {
                applicationManager.OpenHealthAppOnStore();
            }
        }

        public override void OnBackPressed()
        {
            // Back counts as a rejection, and base.OnBackPressed is not called, so DoFinish
            // supplies the fade-out instead of the default close.
            _androidRequestRatingService.SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult.Reject);
            DoFinish();
        }

        void DoFinish()
        {
            this.Finish();
            // Called right after Finish so it applies to this exit: 0 means no enter animation for
            // the screen underneath, and this one fades out.
            this.OverridePendingTransition(0, Resource.Animation.anim_fade_out);
        }
    }
}
