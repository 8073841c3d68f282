/*
 * Shows one exercise as an image, with an optional video that can also be cast. The video URL
 * arrives by binding from the view model; setting it loads the player and reveals the start
 * button. Starting playback requires a successful connection check, then unlocks rotation and
 * swaps the image for the video layer. OnStart attaches the player listeners and the cast
 * callback, and OnStop detaches them and locks portrait. OnPause saves the position unless a cast
 * route is connected, and OnResume either continues from that position or resets to the image.
 * Local pause, resume and seek events are forwarded to the MediaRouterCallback so a cast session
 * can follow along.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Media;
using Android.Widget;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.OS;
using Android.Views;
using Android.Gms.Cast;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises.Details;
using MvvmCross.Platform.Core;
using Android.Media;
using Java.Lang;
using Exception = System.Exception;
using MediaRouter = Android.Support.V7.Media.MediaRouter;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    /// <summary>
    /// Displayed in the main content frame with fade transitions for both entering and leaving.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.ExerciseDetailView")]
    [MvxViewFor((typeof(ExerciseDetailViewModel)))]
    public class ExerciseDetailView : BaseBackNavigationFragment<ExerciseDetailViewModel>, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnErrorListener, MediaPlayer.IOnPreparedListener
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_exercise_detail;

        private ImageView exerciseImageView;

        private LinearLayout exerciseContentWrapper;

        private Android.Support.Design.Widget.FloatingActionButton _startVideoButton;

        private VideoViewX videoPlayer;

        private RelativeLayout videoWrapper;

        private LinearLayout videoComponentWrapper;

        private MediaController mediaController;

        private string _videoURL;
        /// <summary>
        /// Written by the binding set up in OnCreateView, which runs after the player and start
        /// button are found, so both exist by then. A null or empty URL leaves the player and the
        /// button unchanged.
        /// </summary>
        public string VideoURL
        {
            get => _videoURL;
            set
            {
                _videoURL = value;

                if (!string.IsNullOrEmpty(_videoURL))
                {
                    this.videoPlayer.SetVideoURI(Android.Net.Uri.Parse(_videoURL));

                    this._startVideoButton.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Created in InitMediaRouter, registered for active scanning in OnStart, and released and
        /// nulled in OnDestroyView.
        /// </summary>
        private MediaRouter mMediaRouter;
        private MediaRouteSelector mMediaRouteSelector;
        private MediaRouterCallback mMediaRouterCallback;
        /// <summary>
        /// The selector matches only routes that support remote playback for the app's cast
        /// receiver id. The callback is given the view model and the local player.
        /// </summary>
        private void InitMediaRouter(View view)
        {
            this.mMediaRouter = MediaRouter.GetInstance(this.Activity);
            this.mMediaRouteSelector = new MediaRouteSelector.Builder().AddControlCategory(CastMediaControlIntent.CategoryForRemotePlayback(AppSettings.ChromeCastPlayerId)).Build();
            this.mMediaRouterCallback = new MediaRouterCallback(this.ViewModel, AppSettings.ChromeCastPlayerId, null, this.videoPlayer);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            this.exerciseImageView = view.FindViewById<ImageView>(Resource.Id.ExerciseImageView);

            this._startVideoButton = view.FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.StartVideoButton);

            this.exerciseContentWrapper = view.FindViewById<LinearLayout>(Resource.Id.ExerciseContentWrapper);

            videoWrapper = view.FindViewById<RelativeLayout>(Resource.Id.VideoWrapper);

            videoComponentWrapper = view.FindViewById<LinearLayout>(Resource.Id.VideoComponentWrapper);

            videoPlayer = view.FindViewById<VideoViewX>(Resource.Id.VideoPlayer);

            // The controller starts hidden and is anchored to the player. The Z-order calls place
            // the player's surface above the other views.
            mediaController = new MediaController(this.Activity);

            mediaController.Hide();

            mediaController.SetAnchorView(videoPlayer);

            videoPlayer.SetMediaController(mediaController);

            videoPlayer.SetZOrderMediaOverlay(true);

            videoPlayer.SetZOrderOnTop(true);

            // The cover stays visible when the view is created. On API 17 and above it is handed
            // to an OnInfoListener on the player; below API 17 no info listener is set.
            var videoCoverLayout = view.FindViewById<View>((Resource.Id.VideoCoverLayout));
            videoCoverLayout.Visibility = ViewStates.Visible;

            if((int)Build.VERSION.SdkInt >= 17)
                videoPlayer.SetOnInfoListener(new OnInfoListener(videoCoverLayout));

            // When the connection check fails, only an alert is shown, with an OK button that does
            // nothing. If no alert builder is returned, nothing is shown at all.
            this._startVideoButton.Click += async (sender, e) =>
            {
                if (await this.ViewModel.CheckConnection() == NetworkStatus.Success)
                {
                    // Unlocks rotation so the user can turn to landscape while the video plays.
                    // OnStop and BackToPortraitMode lock portrait again.
                    this.Activity.RequestedOrientation = ScreenOrientation.Unspecified;

                    this.ViewModel.ShowBlockingLoader = true;

                    this.ShowVideoLayer();

                    this.StartVideo();
                }
                else
                {
                    var alert = UIHelper.GetAlertBuilder(this.Activity);

                    alert?.SetTitle(string.Empty)
                        .SetMessage(AppRes.Strings.CannotPlayVideoText)
                        .SetPositiveButton("OK", (dialog, args) => { });

                    alert?.Create().Show();
                }
            };

            this.CreateBinding(this)
                .To<ExerciseDetailViewModel>(r => r.VideoURL)
                .For(b => b.VideoURL)
                .Apply();

            //Hide toolbar (back nav) when onCreateView onLandscape mode. Config changed not trigger after first open
            if (Context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                this.Toolbar.Visibility = Android.Views.ViewStates.Gone;
            }

            // Init Cast control
            InitMediaRouter(view);

            return view;
        }

        /// <summary>
        /// IsVideoStarted is what OnResume checks to decide whether to continue playback.
        /// </summary>
        public void StartVideo()
        {
            videoPlayer.Start();

            ViewModel.IsVideoPlaying = true;
            ViewModel.IsVideoStarted = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // No menu to create
        }

        /// <summary>
        /// Portrait gives the video a 220 dp tall, full-width box and shows the content and
        /// toolbar. Landscape makes the box fill the display and hides both. Any other orientation
        /// changes nothing here. The relayout is posted to the UI thread.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            switch (newConfig.Orientation)
            {
                case Android.Content.Res.Orientation.Portrait:
                    videoWrapper.LayoutParameters.Height = (int)DimensionHelper.DpToPixels(this.Activity, 220);
                    videoWrapper.LayoutParameters.Width = this.Resources.DisplayMetrics.WidthPixels;

                    Activity.RunOnUiThread(() => { this.videoPlayer.RequestLayout(); });

                    exerciseContentWrapper.Visibility = ViewStates.Visible;

                    this.Toolbar.Visibility = Android.Views.ViewStates.Visible;
                    break;
                case Android.Content.Res.Orientation.Landscape:
                    videoWrapper.LayoutParameters.Height = Context.Resources.DisplayMetrics.HeightPixels;
                    videoWrapper.LayoutParameters.Width = this.Resources.DisplayMetrics.WidthPixels;

                    Activity.RunOnUiThread(() => { this.videoPlayer.RequestLayout(); });

                    this.Toolbar.Visibility = Android.Views.ViewStates.Gone;
                    exerciseContentWrapper.Visibility = ViewStates.Gone;
                    break;
            }
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Teardown order matters here. The player is stopped before it is disposed. The default
        /// route is selected before the callback is removed, and then the callback's media channel
        /// is closed. Because the fields are nulled afterwards, the null-conditional forwards in
        /// the player event handlers become no-ops.
        /// </summary>
        public override void OnDestroyView()
        {
            //To unblock back button with exception
            this.Toolbar.Visibility = Android.Views.ViewStates.Visible;

            this.videoPlayer.StopPlayback();
            this.videoPlayer.Dispose();
            this.videoPlayer = null;

            this.mMediaRouter.SelectRoute(this.mMediaRouter.DefaultRoute);
            this.mMediaRouter.RemoveCallback(this.mMediaRouterCallback);
            this.mMediaRouter.Dispose();
            this.mMediaRouter = null;

            this.mMediaRouterCallback.CloseMediaChannel();
            this.mMediaRouterCallback.Dispose();
            this.mMediaRouterCallback = null;

            this.exerciseImageView.Dispose();

            base.OnDestroyView();
        }

        /// <summary>
        /// A started video seeks to the saved position, resumes playing and is free to rotate
        /// again. Otherwise the screen is reset to the portrait image state.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (ViewModel.IsVideoStarted)
            {
                this.videoPlayer.SeekTo(ViewModel.CurrentPosition);
                this.videoPlayer.Start();
                this.Activity.RequestedOrientation = ScreenOrientation.Unspecified;
            }
            else
            {
                this.BackToPortraitMode();
            }
        }
         
        /// <summary>
        /// Forwards the seek to the cast session, then records the local position so it can be
        /// restored later.
        /// </summary>
        private void VideoPlayerOnPositionChanged(object sender, MvxValueEventArgs<int> mvxValueEventArgs)
        {
            this.mMediaRouterCallback?.SeekTo(mvxValueEventArgs.Value);

            ViewModel.CurrentPosition = videoPlayer.CurrentPosition;
        }

        private void VideoPlayerOnResumed(object sender, System.EventArgs eventArgs)
        {
            this.mMediaRouterCallback?.Resume();
            ViewModel.IsVideoPlaying = true;
        }

        private void VideoPlayerOnPaused(object sender, System.EventArgs eventArgs)
        {
            this.mMediaRouterCallback?.Pause();
            ViewModel.IsVideoPlaying = false;
        }

        /// <summary>
        /// Paired with OnStop, which removes every handler and listener added here. The router
        /// callback added here is removed only in OnDestroyView.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            this.Toolbar.Visibility = ViewStates.Visible;

            mMediaRouter.AddCallback(mMediaRouteSelector, mMediaRouterCallback, MediaRouter.CallbackFlagPerformActiveScan);
            this.videoPlayer.OnPaused += VideoPlayerOnPaused;
            this.videoPlayer.OnResumed += VideoPlayerOnResumed;
            this.videoPlayer.OnPositionChanged += VideoPlayerOnPositionChanged;


            videoPlayer.SetOnPreparedListener(this);
            videoPlayer.SetOnErrorListener(this);
            videoPlayer.SetOnCompletionListener(this);
        }

        public override void OnStop()
        {
            base.OnStop();

            // Portrait is locked whenever the fragment stops, whether or not a video was playing.
            this.Activity.RequestedOrientation = ScreenOrientation.Portrait;

            this.videoPlayer.OnPaused -= VideoPlayerOnPaused;
            this.videoPlayer.OnResumed -= VideoPlayerOnResumed;
            this.videoPlayer.OnPositionChanged -= VideoPlayerOnPositionChanged;

            this.mediaController.Hide();

            videoPlayer.SetOnErrorListener(null);
            videoPlayer.SetOnPreparedListener(null);
            videoPlayer.SetOnCompletionListener(null);
        }

        public override void OnPause()
        {
            base.OnPause();

            // While a cast route is connected, the local player is left running and the saved
            // position is not updated.
            if (!this.mMediaRouterCallback.Connected)
            {
                this.videoPlayer.Pause();

                ViewModel.CurrentPosition = this.videoPlayer.CurrentPosition;
            }
        }

        /// <summary>
        /// Turns off the blocking loader, restores the image and start button, and rewinds and
        /// stops the local player.
        /// </summary>
        private void BackToPortraitMode()
        {
            this.Activity.RequestedOrientation = ScreenOrientation.Portrait;

            this.ViewModel.ShowBlockingLoader = false;

            this.HideVideoLayer();

            this.Toolbar.Visibility = Android.Views.ViewStates.Visible;

            this.videoPlayer.SeekTo(0);

            this.videoPlayer.StopPlayback();
        }

        private void ShowVideoLayer()
        {
            this.videoPlayer.Visibility = ViewStates.Visible;

            this.exerciseImageView.Visibility = ViewStates.Gone;

            this.videoComponentWrapper.Visibility = ViewStates.Visible;

            this._startVideoButton.Visibility = ViewStates.Gone;
        }

        private void HideVideoLayer()
        {
            this.videoPlayer.Visibility = ViewStates.Gone;

            this.exerciseImageView.Visibility = ViewStates.Visible;

            this.videoComponentWrapper.Visibility = ViewStates.Gone;

            this._startVideoButton.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Clears IsVideoStarted so that the next OnResume resets the screen instead of resuming
        /// playback.
        /// </summary>
        public void OnCompletion(MediaPlayer mp)
        {
            this.BackToPortraitMode();

            ViewModel.IsVideoStarted = false;
            ViewModel.TrackVideoCompleted();
        }

        /// <summary>
        /// Returning true tells MediaPlayer the error is handled, so OnCompletion is not also
        /// called and completion is not tracked.
        /// </summary>
        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            this.BackToPortraitMode();

            ViewModel.IsVideoStarted = false;
            return true;
        }

        public void OnPrepared(MediaPlayer mp)
        {
            ViewModel.TrackVideoStart();
        }
    }
}
