/*
 * Hosts workout video playback with tabs below the player and optional casting. OnCreateView finds
 * the views, wires the tab bar to a bound pager, attaches a MediaController and builds the media
 * router for casting; OnStart subscribes to player, system UI and connectivity events, and OnStop
 * removes the same set. The view model is the shared state: player events write CurrentPosition,
 * StartVideo and error paths write VideoStarted, and lifecycle and connectivity handlers read
 * these with IsVideoPlaying to decide whether to resume. Rotation switches between a portrait
 * layout with tabs and an immersive full-screen landscape layout with the toolbar overlaid.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Gms.Cast;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.Design.Widget;
using Android.Support.V7.Media;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Video.ViewModels;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;
using CYRINO.Health.Core.Resources.Strings;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Infrastructure.Utilities;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Video.Callbacks;
using CYRINO.Health.Droid.Views.Video.Listeners;
using CYRINO.Mobile.Util;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using Fragment = Android.Support.V4.App.Fragment;
using MediaRouter = Android.Support.V7.Media.MediaRouter;
using Orientation = Android.Content.Res.Orientation;

namespace CYRINO.Health.Droid.Views.Video
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animator.slide_from_right,
        Resource.Animator.slide_to_right, Resource.Animator.slide_from_right, Resource.Animator.slide_to_right)]
    [Register("lt.video.droid.views.WorkoutVideoView")]
    [MvxViewFor(typeof(WorkoutVideoViewModel))]
    public class WorkoutVideoView : BaseBackNavigationFragment<WorkoutVideoViewModel>, MediaPlayer.IOnCompletionListener
    {
        #region Field/property declaration

        /// <summary>
        /// Keys for TimerUtil jobs, so each job can end itself by key and OnStop can end both.
        /// </summary>
        private enum TimerAction : byte
        {
            StartWorkout,
            ConnectionFailed
        }

        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_subscreen_video;

        /// <summary>
        /// True once StartVideo has run without a URL error, and cleared by failed connection
        /// checks or player errors. OnBackPressed uses it to choose between ending the workout and
        /// just closing.
        /// </summary>
        private bool IsVideoAlreadyStarted => ViewModel.VideoStarted;

        /// <summary>
        /// Target of the view model binding. The getter reads the view model, while the setter
        /// drives the player: true seeks and starts, false pauses. Because ResumePlaying does
        /// nothing at position 0, setting true before any position was recorded starts nothing.
        /// </summary>
        public bool IsVideoPlaying
        {
            get => ViewModel.IsVideoPlaying;

            set
            {
                if (value)
                {
                    ResumePlaying();
                }
                else
                {
                    PausePlaying();
                }
            }
        }

        /// <summary>
        /// Found in OnCreateView and null before it; MediaController is also disposed and reset to
        /// null in OnDestroyView.
        /// </summary>
        protected VideoViewX VideoPlayer;
        protected MediaController MediaController;
        protected TabLayout TabBarLayout;
        protected LinearLayout TabsContainer;
        protected RelativeLayout VideoContainer;
        protected BindableViewPager Pager;
        protected View StartWorkoutView;
        protected View EndWorkoutView;
        protected View DecorView;
        protected RelativeLayout RootView;


        /// <summary>
        /// Cast routing state built by InitMediaRouter. OnStart registers the callback with active
        /// scanning, and OnDestroyView reselects the default route and removes it.
        /// </summary>
        private MediaRouter _mediaRouter;
        private MediaRouteSelector _mediaRouteSelector;
        private MediaRouterCallback _mediaRouterCallback;
        /// <summary>
        /// Feeds raw touches on the player into FragmentGestureListener's single-tap handling.
        /// </summary>
        private GestureDetector _gestureDetector;

        #endregion

        protected override void OnBindViewModel(
            MvxFluentBindingDescriptionSet<BaseHealthFragment<WorkoutVideoViewModel>, WorkoutVideoViewModel> bindingSet)
        {
            // Pushes IsVideoPlaying from the view model into the property above, so view model
            // changes pause or resume the player.
            bindingSet.Bind(this).For(v => v.IsVideoPlaying).To(vm => vm.IsVideoPlaying);
        }


        #region Create

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            VideoContainer = view.FindViewById<RelativeLayout>(Resource.Id.rlVideoContainer);
            VideoPlayer = view.FindViewById<VideoViewX>(Resource.Id.vv);
            TabsContainer = view.FindViewById<LinearLayout>(Resource.Id.llTabsContainer);
            TabBarLayout = view.FindViewById<TabLayout>(Resource.Id.tabbarLayout);
            Pager = view.FindViewById<BindableViewPager>(Resource.Id.bindableViewPager);
            StartWorkoutView = view.FindViewById<RelativeLayout>(Resource.Id.rlStartWorkout);
            EndWorkoutView = view.FindViewById<Button>(Resource.Id.btnEndWorkout);
            RootView = view.FindViewById<RelativeLayout>(Resource.Id.rlRoot);

            // Cached window decor view whose system UI flags drive immersive landscape mode and
            // the tap handling.
            DecorView = Activity.Window.PeekDecorView();

            // Built with the fragment's BindingContext so tab pages bind against the same view
            // model.
            Pager.Adapter = new WorkoutVideoTabAdapter(Context, BindingContext);

            TabBarLayout.SetupWithViewPager(Pager);

            MediaController = new MediaController(Context);
            MediaController.SetAnchorView(VideoPlayer);
            VideoPlayer.SetMediaController(MediaController);

            _gestureDetector = new GestureDetector(Context, new FragmentGestureListener(this));

            // Schedules a connectivity check under the StartWorkout key with an 8-second span,
            // then starts the video at once without waiting. If the check later returns anything
            // but Success, VideoStarted is cleared and a toast is shown; the job ends itself by
            // key either way.
            StartWorkoutView.Click += new WeakEventHandler(
                (s, a) => {
                    TimerUtil.DoJob(async () => {
                        var checkConnectionResult = await ViewModel.CheckConnection();
                        if (checkConnectionResult != NetworkStatus.Success) {
                            ViewModel.VideoStarted = false;

                            Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Please, check your internet connection.", ToastLength.Short).Show());
                        }
                        TimerUtil.EndJob(TimerAction.StartWorkout);
                    }, TimeSpan.FromSeconds(8), false, true, TimerAction.StartWorkout);

                    StartVideo();
                }).Handler;

            // Routed through OnBackPressed, so this button ends the workout when started and
            // otherwise just closes.
            EndWorkoutView.Click += new WeakEventHandler(
                (s, a) => {
                    OnBackPressed();
                }).Handler;

            // Must follow the VideoPlayer lookup, because the media router callback receives the
            // player.
            InitMediaRouter();

            return view;
        }

        #endregion

        #region Event handlers

        private void VideoPlayerOnTouch(object sender, View.TouchEventArgs e)
        {
            _gestureDetector.OnTouchEvent(e.Event);
        }

        private void DecorViewOnSystemUiVisibilityChange(object sender, View.SystemUiVisibilityChangeEventArgs e)
        {
            // System UI counts as visible while the HideNavigation bit is clear. For example,
            // after HideSystemUi sets it, the toolbar fades to alpha 0 and slides up by its own
            // height; after ShowSystemUi clears it, the toolbar returns to alpha 1 at offset 0.
            var areSystemUiVisible = ((int)e.Visibility & (int)SystemUiFlags.HideNavigation) == 0;

            Toolbar
                .Animate()
                .Alpha(areSystemUiVisible ? 1 : 0)
                .TranslationY(areSystemUiVisible ? 0f : -Toolbar.Height);
        }

        private void NetworkStatusChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs connectivityChangedEventArgs)
        {
            // Connectivity changes matter only while a started workout is meant to be playing;
            // otherwise they are ignored.
            if (!ViewModel.VideoStarted || !ViewModel.IsVideoPlaying)
            {
                return;
            }

            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // On reconnect, playback continues from the saved position. Position 0 means
                    // nothing was recorded, so the video is restarted through StartVideo, which
                    // reparses the URL and restarts casting too.
                    var position = ViewModel.CurrentPosition;

                    if (position != 0)
                    {
                        VideoPlayer.SeekTo(position);
                        VideoPlayer.Start();
                    }
                    else
                    {
                        StartVideo();
                    }

                    MediaController.Show();
                }
                else
                {
                    // On disconnect the player pauses, and the controller is shown so the paused
                    // state is visible.
                    PausePlaying();
                    MediaController.Show();
                }
            }
            catch (Java.Lang.NullPointerException exception)
            {
                Logger.Error($"Attempt to show media controller before view was rendered. {exception.InnerException}");
            }
        }

        #endregion

        #region Lifecycle events

        public override void OnResume()
        {
            base.OnResume();

            // OnPause pauses only the player and leaves these view model flags untouched, so they
            // still describe what to restore here.
            if (ViewModel.VideoStarted && ViewModel.IsVideoPlaying)
            {
                ResumePlaying();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            PausePlaying();
        }

        public override void OnStart()
        {
            base.OnStart();

            // Each start returns the pager to the first tab.
            Pager.CurrentItem = 0;

            // Active scanning runs from start until OnDestroyView removes the callback; OnStop
            // does not remove it.
            _mediaRouter.AddCallback(_mediaRouteSelector, _mediaRouterCallback,
                MediaRouter.CallbackFlagPerformActiveScan);

            // Every subscription here has a matching removal in OnStop; add or remove handlers in
            // both places together.
            VideoPlayer.Touch += VideoPlayerOnTouch;
            VideoPlayer.OnPaused += VideoPlayerOnPaused;
            VideoPlayer.OnResumed += VideoPlayerOnResumed;
            VideoPlayer.OnPositionChanged += VideoPlayerOnPositionChanged;
            VideoPlayer.Error += OnError;
            VideoPlayer.Prepared += OnPrepared;

            DecorView.SystemUiVisibilityChange += DecorViewOnSystemUiVisibilityChange;

            VideoPlayer.SetOnCompletionListener(this);

            // Buffering indicator that OnInfoListener shows and hides.
            var visual = View.FindViewById<View>(Resource.Id.vBuffer);
            SetOnInfoListener(new OnInfoListener(visual));

            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += NetworkStatusChanged;
        }

        public override void OnStop()
        {
            base.OnStop();

            VideoPlayer.Touch -= VideoPlayerOnTouch;
            VideoPlayer.OnPaused -= VideoPlayerOnPaused;
            VideoPlayer.OnResumed -= VideoPlayerOnResumed;
            VideoPlayer.OnPositionChanged -= VideoPlayerOnPositionChanged;
            VideoPlayer.Error -= OnError;
            VideoPlayer.Prepared -= OnPrepared;

            DecorView.SystemUiVisibilityChange -= DecorViewOnSystemUiVisibilityChange;

            VideoPlayer.SetOnCompletionListener(null);

            SetOnInfoListener(null);

            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= NetworkStatusChanged;

            // Ends both timer jobs so neither callback runs after the fragment has stopped.
            TimerUtil.EndJob(TimerAction.StartWorkout);
            TimerUtil.EndJob(TimerAction.ConnectionFailed);
        }

        public override void OnDestroyView()
        {
            // Stops local playback, returns routing to the default route, removes the router
            // callback, then closes the cast media channel.
            VideoPlayer.StopPlayback();
            _mediaRouter.SelectRoute(_mediaRouter.DefaultRoute);
            _mediaRouter.RemoveCallback(_mediaRouterCallback);
            _mediaRouterCallback.CloseMediaChannel();

            _gestureDetector?.UnregisterFromRuntime();
            _gestureDetector?.Dispose();
            _gestureDetector = null;

            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= NetworkStatusChanged;

            MediaController?.Dispose();
            MediaController = null;

            base.OnDestroyView();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            switch (newConfig.Orientation)
            {
                case Orientation.Portrait:

                    // Portrait: tabs visible, system bars restored, player 202 dp tall (converted
                    // to pixels) and the toolbar opaque above the content.
                    SetContainersVisibility(true);

                    ShowSystemUi();

                    VideoContainer.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                        (int)DimensionHelper.DpToPixels(Activity, 202));

                    SetupToolbar(true);
                    break;

                case Orientation.Landscape:

                    // Landscape: tabs gone, immersive flags set, player filling the parent and the
                    // toolbar transparent over the video.
                    SetContainersVisibility(false);

                    HideSystemUi();

                    VideoContainer.LayoutParameters = new RelativeLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent);

                    SetupToolbar(false);
                    break;
            }

            base.OnConfigurationChanged(newConfig);
        }

        private void HideSystemUi()
        {
            // The Layout* flags keep content laid out as if the bars were hidden, and Immersive
            // keeps navigation hidden until the user swipes. HideNavigation is the bit the
            // visibility handler and the tap listener test.
            var uiFlags = SystemUiFlags.LayoutHideNavigation;
            uiFlags |= SystemUiFlags.LayoutFullscreen;

            uiFlags |= SystemUiFlags.LayoutStable;
            uiFlags |= SystemUiFlags.Immersive;

            uiFlags |= SystemUiFlags.HideNavigation;

            uiFlags |= SystemUiFlags.Fullscreen;
            uiFlags |= SystemUiFlags.LowProfile;

            DecorView.SystemUiVisibility = (StatusBarVisibility)uiFlags;
        }

        private void ShowSystemUi()
        {
            // Replaces all flags with LayoutStable alone, clearing the hide flags so the bars
            // reappear without the layout shifting.
            DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LayoutStable;
        }


        private void SetupToolbar(bool isPortraitMode)
        {
            // Requires RootView's parent to be a ConstraintLayout; the cast throws otherwise.
            var rootLayout = (ConstraintLayout)RootView.Parent;

            var constraintSet = new ConstraintSet();
            // Cloning copies the current constraints, so only RootView's top anchor changes when
            // the set is applied.
            constraintSet.Clone(rootLayout);

            if (isPortraitMode)
            {
                var toolbarBackgroundColor = Resources.GetColor(Resource.Color.backgroundPrimary, Activity.Theme);
                Toolbar.SetBackgroundColor(toolbarBackgroundColor);

                var textToolbarColor = Resources.GetColor(Resource.Color.textSecondary, Activity.Theme);
                Toolbar.NavigationIcon.SetColorFilter(textToolbarColor, PorterDuff.Mode.SrcAtop);

                Toolbar.GetViews<TextView>()
                    .FirstOrDefault()
                    ?.SetTextColor(textToolbarColor);

                // Anchoring RootView's top to the toolbar's bottom places the content below the
                // toolbar in portrait.
                constraintSet.Connect(RootView.Id, (int)ConstraintSetConstants.Top, Toolbar.Id, (int)ConstraintSetConstants.Bottom, 0);
            }
            else
            {
                Toolbar.SetBackgroundColor(Color.Transparent);

                Toolbar.NavigationIcon.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
                Toolbar.GetViews<TextView>()
                    .FirstOrDefault()
                    ?.SetTextColor(Color.White);

                // Anchoring RootView's top to the toolbar's top lets the transparent toolbar
                // overlay the video in landscape.
                constraintSet.Connect(RootView.Id, (int)ConstraintSetConstants.Top, Toolbar.Id, (int)ConstraintSetConstants.Top, 0);
            }
            constraintSet.ApplyTo(rootLayout);
        }

        private void SetContainersVisibility(bool visible)
        {
            TabsContainer.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Empty override, so this fragment adds no menu items of its own.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        #endregion

        #region Video

        #region Event handlers

        public override Task<bool> OnBackPressed()
        {
            // Landscape is unlocked while playing, so portrait is forced again on leaving. The
            // returned true reports the back press as handled.
            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            if (IsVideoAlreadyStarted)
            {
                ViewModel.EndWorkoutCommand.Execute();
            }
            else
            {
                StopPlayingAndGoOnPreviousScreen();
            }

            return Task.FromResult(true);
        }

        private void OnPrepared(object sender, EventArgs e)
        {
            // Drops the blocking loader once the media is prepared to play.
            ViewModel.ShowBlockingLoader = false;
        }

        private void SetOnInfoListener(MediaPlayer.IOnInfoListener listener)
        {
            VideoPlayer.SetOnInfoListener(listener);
        }

        #endregion

        #region Chromecast

        private void InitMediaRouter()
        {
            _mediaRouter = MediaRouter.GetInstance(Context);
            // Matches only routes that support remote playback for the configured receiver
            // application id.
            _mediaRouteSelector = new MediaRouteSelector.Builder()
                .AddControlCategory(
                    CastMediaControlIntent.CategoryForRemotePlayback(AppSettings.ChromeCastPlayerId))
                .Build();

            var vm = ViewModel;
            // The callback gets the view model and the local player so it can follow local
            // playback; its third argument is passed as null.
            _mediaRouterCallback = new MediaRouterCallback(vm, AppSettings.ChromeCastPlayerId, null, VideoPlayer);
        }

        #endregion

        #region Play event

        private void StopPlayingAndGoOnPreviousScreen()
        {
            ViewModel.CloseCommand.Execute();
        }

        private void ResumePlaying()
        {
            // A position of 0 starts nothing, so this only continues playback that has already
            // recorded progress.
            var position = ViewModel.CurrentPosition;
            if (position != 0)
            {
                VideoPlayer.SeekTo(position);
                VideoPlayer.Start();
            }
        }

        private void PausePlaying()
        {
            VideoPlayer.Pause();
        }

        public void StartVideo()
        {
            Android.Net.Uri videoUri;
            try
            {
                // A URL that fails to parse shows a toast and returns before VideoStarted is set,
                // so the workout is not marked as started.
                videoUri = Android.Net.Uri.Parse(ViewModel.StreamUrl);
            }
            catch (Exception)
            {
                Activity.RunOnUiThread(() => Toast.MakeText(Activity, "Url was not recognized.", ToastLength.Short).Show());
                return;
            }

            // The cast callback receives the video id as text, not the stream URL, together with
            // the currently selected route.
            _mediaRouterCallback.VideoUrl = ViewModel.VideoId.ToString();
            _mediaRouterCallback.StartVideo(_mediaRouter.SelectedRoute);

            VideoPlayer.SetVideoURI(videoUri);

            VideoPlayer.RequestFocus();
            VideoPlayer.Start();

            // Set only after local playback was started.
            ViewModel.VideoStarted = true;
        }

        #endregion

        #region VideoPlayer event handlers

        private void VideoPlayerOnPositionChanged(object sender, MvxValueEventArgs<int> positionEventArgs)
        {
            // Keeps the saved position current for resume and reconnect, and mirrors the seek to
            // the cast session.
            ViewModel.CurrentPosition = positionEventArgs.Value;

            _mediaRouterCallback?.SeekTo(positionEventArgs.Value);
        }

        private void VideoPlayerOnResumed(object sender, EventArgs eventArgs)
        {
            // Unspecified orientation lets the user rotate into full-screen landscape while the
            // video plays.
            Activity.RequestedOrientation = ScreenOrientation.Unspecified;

            _mediaRouterCallback?.Resume();
        }

        private void VideoPlayerOnPaused(object sender, MvxValueEventArgs<int> positionEventArgs)
        {
            ViewModel.CurrentPosition = positionEventArgs.Value;

            _mediaRouterCallback?.Pause();
        }

        #endregion

        public void OnCompletion(MediaPlayer mp)
        {
            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            // Completion is reported to the view model only while connected; offline, the handler
            // just restores portrait.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                return;
            }

            // Runs the view model's completion task without awaiting it.
            TaskHelper.RunNotAwaited(ViewModel.OnVideoCompleted());
        }

        #endregion

        private void OnError(object sender, MediaPlayer.ErrorEventArgs e)
        {
            // Error handling runs as a ConnectionFailed job with a 2-second span. It clears
            // VideoStarted, so a later back press closes instead of ending the workout, and checks
            // Activity for null because the fragment may be detached by then.
            TimerUtil.DoJob(
                () => {
                    ViewModel.VideoStarted = false;

                    Activity?.RunOnUiThread(() => {
                        if (Activity != null)
                        {
                            Activity.RequestedOrientation = ScreenOrientation.Portrait;
                            Toast.MakeText(Activity, "Connection failed, try again later", ToastLength.Short).Show();
                        }
                    });

                    TimerUtil.EndJob(TimerAction.ConnectionFailed);
                }, TimeSpan.FromSeconds(2), false, true, TimerAction.ConnectionFailed);
        }

        #region SimpleOnGestureListener implementation

        /// <summary>
        /// Gesture listener holding the fragment so taps can toggle the controller and system UI.
        /// </summary>
        private class FragmentGestureListener : GestureDetector.SimpleOnGestureListener
        {
            private readonly WorkoutVideoView _parent;

            public FragmentGestureListener(WorkoutVideoView parent)
            {
                _parent = parent;
            }

            public override bool OnSingleTapUp(MotionEvent e)
            {
                var mediaController = _parent.MediaController;
                var systemUiVisibility = _parent.DecorView.SystemUiVisibility;

                // Portrait: a tap toggles the controller. Landscape with bars visible
                // (HideNavigation clear): a tap goes immersive and hides the controller. Landscape
                // with bars hidden: a tap reveals both.
                if (_parent.Resources.Configuration.Orientation == Orientation.Portrait)
                {
                    if (mediaController.IsShowing)
                    {
                        mediaController.Hide();
                    }
                    else
                    {
                        mediaController.Show();
                    }
                }
                else if (((int)systemUiVisibility & (int)SystemUiFlags.HideNavigation) == 0)
                {
                    _parent.HideSystemUi();
                    mediaController.Hide();
                }
                else
                {
                    _parent.ShowSystemUi();
                    mediaController.Show();
                }

                // Returning true consumes the tap.
                return true;
            }
        }

        #endregion
    }
}
