/*
 * Transparent portrait activity that asks the user for a thumbs-up or thumbs-down on the app.
 * Thumb up opens AppRatingChooseActionView. Thumb down records a SuccessRate result and opens the
 * feedback web page when an IWebOpener is registered. Back records Reject and closes with a
 * slide-out animation. NoHistory removes the activity from the back stack once the user leaves it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Main;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views.RatingFeature
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/Theme.CybeTix.Transparent",
        NoHistory = true)]
    public class AppRatingThumbsView : BaseAlbevanActivity
    {
        public override int? HomeIcon { get; } = Resource.Drawable.NavCancel_Purple;


        #region Fields

        /// <summary>
        /// Resolved in the constructor, so IAndroidRequestRatingService must already be registered
        /// in Mvx when Android creates this activity.
        /// </summary>
        private readonly IAndroidRequestRatingService _androidRequestRatingService;

        private ImageView _thumbUpImg;
        private ImageView _thumbDownImg;

        #endregion

        #region Constructors

        public AppRatingThumbsView()
        {
            _androidRequestRatingService = Mvx.Resolve<IAndroidRequestRatingService>();
        }

        #endregion

        #region Methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_app_rating_thumbs);

            _thumbUpImg = FindViewById<ImageView>(Resource.Id.f_app_rating_thumbs_thumb_up_img);
            _thumbDownImg = FindViewById<ImageView>(Resource.Id.f_app_rating_thumbs_thumb_down_img);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Entry uses a slide-in from the bottom with the matching slide-out, called each time
            // the activity resumes.
            OverridePendingTransition(
                Resource.Animation.abc_slide_in_bottom,
                Resource.Animation.abc_slide_out_bottom);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Handlers are attached in OnStart and detached in OnStop, so they are active only
            // while the activity is visible and are never attached twice after a restart.
            _thumbUpImg.Click += ThumbUpImgOnClick;
            _thumbDownImg.Click += ThumbDownImgOnClick;
        }

        protected override void OnStop()
        {
            base.OnStop();

            _thumbUpImg.Click -= ThumbUpImgOnClick;
            _thumbDownImg.Click -= ThumbDownImgOnClick;
        }

        private void ThumbUpImgOnClick(object sender, System.EventArgs eventArgs)
        {
            StartActivity(typeof(AppRatingChooseActionView));
        }

        private void ThumbDownImgOnClick(object o, System.EventArgs eventArgs)
        {
            // Thumbs down records RatingFeatureResult.SuccessRate before trying to open the
            // feedback page.
            _androidRequestRatingService.SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult.SuccessRate);

            // When no IWebOpener is registered, the result is still recorded but no page opens.
            if (Mvx.TryResolve<IWebOpener>(out var webOpener))
            {
                webOpener?.OpenWebPage(WebAppResolverType.Feedback, false);
            }
        }

        public override void OnBackPressed()
        {
            // Back records a Reject result instead of calling the base back handling, then
            // finishes the activity.
            _androidRequestRatingService.SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult.Reject);

            Finish();

            // An enter animation of 0 leaves the screen behind unanimated while this one slides
            // out at the bottom.
            OverridePendingTransition(
                0,
                Resource.Animation.abc_slide_out_bottom);
        }
        #endregion
    }
}
