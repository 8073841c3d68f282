/*
 * Plays a daily task video from the view model's URL, with a media controller and a buffering
 * spinner. The playback position lives in the view model. It is written on every position change,
 * on pause and on error, and is read back as the seek target each time playback starts. Event
 * handlers are attached in OnStart, which then starts playback, and detached in OnStop, so the
 * player only reacts while the activity is started. An error or a missing connection shows a
 * try-again panel whose button restarts playback from the saved position.
 */
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;
using System;
using Plugin.Connectivity;
using Android.Net;

namespace CYRINO.Health.Droid.Views.Programs
{
    /// <summary>
    /// Orientation and screen size changes are declared as handled, so rotating keeps this activity
    /// instance and its player instead of recreating them.
    /// </summary>
    [MvxActivityPresentation(ViewType = typeof(DailyTaskVideoView), ViewModelType = typeof(DailyTaskVideoViewModel))]
    [Activity(ScreenOrientation = ScreenOrientation.User, Theme = "@style/Theme.CybeTix.Transparent", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DailyTaskVideoView : BaseAlbevanActivity<DailyTaskVideoViewModel>
    {
        /// <summary>
        /// In milliseconds, and used twice: as how long the controller stays visible after
        /// preparing, and as the timeout of the reachability check in the error handler.
        /// </summary>
        private const int MediaControllerShowingTimeout = 3000;
        private ProgressBar _progress;
        /// <summary>
        /// Records whether the video was paused when the activity last paused, so that playback
        /// restarted by TryPlayVideo can be paused again once rendering begins.
        /// </summary>
        private bool _isPaused;
        private RelativeLayout _tryAgaingWrapper;
        private ButtonX _button;
        protected VideoViewX VideoPlayer { get; private set; }
        protected MediaController MediaContrl { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DailyTaskVideoView);
            _progress = FindViewById<ProgressBar>(Resource.Id.video_progress);
            _tryAgaingWrapper = FindViewById<RelativeLayout>(Resource.Id.TryAgainWrapper);
            _button = _tryAgaingWrapper.FindViewById<ButtonX>(Resource.Id.TryAgainButton);

            VideoPlayer = FindViewById<VideoViewX>(Resource.Id.video_player);
            MediaContrl = new MediaController(this, true);
            VideoPlayer.SetMediaController(MediaContrl);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Each += here has a matching -= in OnStop, so stopping and restarting the activity
            // does not stack duplicate handlers.
            VideoPlayer.Prepared += VideoPlayerOnPrepared;
            VideoPlayer.Info += VideoPlayerOnInfo;
            VideoPlayer.OnPositionChanged += VideoPlayerOnOnPositionChanged;
            VideoPlayer.Error += VideoPlayerOnError;
            VideoPlayer.Completion += VideoPlayerOnCompletion;
            _button.Click += ButtonOnClick;

            // Playback starts from ViewModel.Position, so returning to the activity continues
            // where the saved state or the position events left off.
            TryPlayVideo();
        }

        protected override void OnStop()
        {
            base.OnStop();
            VideoPlayer.Pause();
            VideoPlayer.Prepared -= VideoPlayerOnPrepared;
            VideoPlayer.Info -= VideoPlayerOnInfo;
            VideoPlayer.OnPositionChanged -= VideoPlayerOnOnPositionChanged;
            VideoPlayer.Error -= VideoPlayerOnError;
            VideoPlayer.Completion -= VideoPlayerOnCompletion;
            _button.Click -= ButtonOnClick;
        }

        protected override void OnPause()
        {
            base.OnPause();
            SaveCurrentVideoState();
        }

        private void SaveCurrentVideoState()
        {
            // CurrentPosition is in milliseconds, the same unit SeekTo takes when TryPlayVideo
            // resumes.
            ViewModel.Position = VideoPlayer.CurrentPosition;
            _isPaused = !VideoPlayer.IsPlaying;
        }

        private void VideoPlayerOnPrepared(object sender, EventArgs eventArgs)
        {
            // This runs on every prepare, including after each retry, so the controls reappear for
            // 3000 ms whenever a source is loaded.
            MediaContrl.SetAnchorView(VideoPlayer);
            MediaContrl.Show(MediaControllerShowingTimeout);
        }

        private void VideoPlayerOnOnPositionChanged(object sender, MvxValueEventArgs<int> args)
        {
            ViewModel.Position = args.Value;
        }

        private void VideoPlayerOnInfo(object sender, MediaPlayer.InfoEventArgs infoEventArgs)
        {
            Logger.Debug("OnInfo " + infoEventArgs.What);
            MediaInfo mediaInfo = infoEventArgs.What;
            switch (mediaInfo)
            {
                // The spinner is shown between BufferingStart and BufferingEnd, and is hidden
                // again when the first frame renders.
                case MediaInfo.BufferingStart:
                    _progress.Visibility = ViewStates.Visible;
                    break;
                case MediaInfo.BufferingEnd:
                    _progress.Visibility = ViewStates.Gone;
                    break;
                case MediaInfo.VideoRenderingStart:
                    _progress.Visibility = ViewStates.Gone;
                    // TryPlayVideo always calls Start. If the user had paused before leaving, the
                    // pause is restored at the first rendered frame, which leaves the video at the
                    // saved position without running.
                    if (_isPaused)
                    {
                        VideoPlayer.Pause();
                    }

                    break;
            }
        }

        private async void VideoPlayerOnError(object sender, MediaPlayer.ErrorEventArgs errorEventArgs)
        {
            MediaError mediaError = errorEventArgs.What;
            Logger.Error(
                $"Error appiar: {mediaError}");
            // The failure point is stored so that the try-again button resumes from there and not
            // from the last position event.
            ViewModel.Position = errorEventArgs.Mp.CurrentPosition;
            // Either check can pick the connection message: the device reports no network, or the
            // remote host is not reachable within 3000 ms. Otherwise a generic failure message is
            // shown.
            bool isModuleDisabled = !CrossConnectivity.Current.IsConnected;
            bool isConnected = await CrossConnectivity.Current.IsRemoteReachable("https://www.google.com/", 80, MediaControllerShowingTimeout);
            if (isModuleDisabled || !isConnected)
            {
                Toast.MakeText(this, "Video failed. Check your internet connection.", ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(this, "Video failed, try again later", ToastLength.Short).Show();
            }

            // The failed player is stopped, and playback only restarts through the try-again
            // button, which calls TryPlayVideo.
            VideoPlayer.StopPlayback();

            _progress.Visibility = ViewStates.Gone;
            _tryAgaingWrapper.Visibility = ViewStates.Visible;
        }

        private void TryPlayVideo()
        {
            // Without a connection nothing is loaded, and only the try-again panel and a message
            // are shown.
            if (CrossConnectivity.Current.IsConnected)
            {
                _tryAgaingWrapper.Visibility = ViewStates.Gone;
                _progress.Visibility = ViewStates.Visible;
                try
                {
                    // Any exception from parsing, setting the URI, seeking or starting is caught
                    // and reported as an unrecognized URL.
                    var uri = Android.Net.Uri.Parse(ViewModel.Parameter?.Url);
                    var pos = ViewModel.Position;
                    VideoPlayer.SetVideoURI(uri);
                    // The seek comes before Start, so a resumed or retried video continues from
                    // the saved position; a position of 0 plays from the beginning.
                    VideoPlayer.SeekTo(pos);
                    VideoPlayer.Start();
                }
                catch (Exception e)
                {
                    Logger.Error(e.TraceMessage("Url was not recognized."));
                    Toast.MakeText(this, "Url was not recognized.", ToastLength.Short).Show();
                }
            }
            else
            {
                _tryAgaingWrapper.Visibility = ViewStates.Visible;
                Toast.MakeText(this, AppRes.Strings.InternetFailureMessage, ToastLength.Short).Show();
            }
        }

        private void ButtonOnClick(object sender, EventArgs eventArgs)
        {
            TryPlayVideo();
        }

        private void VideoPlayerOnCompletion(object sender, EventArgs eventArgs)
        {
            // Reaching the end of the video takes the same path as the back button.
            ViewModel.OnBackPressed();
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so the view model alone decides what navigation
            // happens.
            ViewModel.OnBackPressed();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null checks let this cleanup run even if the player or controller was never
            // assigned.
            VideoPlayer?.StopPlayback();
            MediaContrl?.Dispose();
            MediaContrl = null;
        }
    }
}
