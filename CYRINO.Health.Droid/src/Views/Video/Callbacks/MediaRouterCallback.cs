/*
 * Casts a workout video to a Cast receiver, driven by the media route button's route events.
 * Selecting a route reads the CastDevice from the route extras, creates a RemoteMediaPlayer and a
 * GoogleApiClient, and connects. OnConnected launches the receiver application, and a successful
 * OnResult marks it started, registers the player's message channel and loads the video. When the
 * load succeeds, RemotePlayerCallback raises VideoStarted, and the remote player seeks to the
 * local VideoViewX position. Unselecting the route, or the receiver application stopping, tears
 * everything down through CloseMediaChannel.
 */
using System;
using GoogleApiCastClass = Android.Gms.Cast.CastClass;
using Android.Gms.Cast;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Media;
using CYRINO.Health.Droid.CustomUI.Controls.Chromecast;
using CYRINO.Health.Core.Modules.Video.ViewModels;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Video.Listeners;

namespace CYRINO.Health.Droid.Views.Video.Callbacks
{
    class MediaRouterCallback : MediaRouter.Callback, GoogleApiClient.IConnectionCallbacks, RemoteMediaPlayer.IOnStatusUpdatedListener, RemoteMediaPlayer.IOnMetadataUpdatedListener, IResultCallback
    {
        MediaRouteButtonX _mediaRouteButton;
        VideoViewX _videoView;

        public string VideoUrl { get; set; }

        int _routeCount;
        bool _found;

        CastDevice _selectedDevice;
        CastListener _listener;
        GoogleApiClient _apiClient;
        public bool Connected { get; private set; }

        RemoteMediaPlayer _remoteMediaPlayer;
        RemotePlayerCallback _remotePlayerCallback = new RemotePlayerCallback();

        /// <summary>
        /// Held weakly so this callback does not keep the view model alive, and every use checks
        /// that it still exists.
        /// </summary>
        readonly WeakReference<WorkoutVideoViewModel> _root;

        string _applicationId;

        public MediaRouterCallback(
            WorkoutVideoViewModel root,
            string applicationId,
            MediaRouteButtonX mediaRouteButton,
            VideoViewX videoView)
        {
            _root = new WeakReference<WorkoutVideoViewModel>(root);
            _applicationId = applicationId;
            // The video id, as a string, is what gets loaded on the receiver as the media URL.
            VideoUrl = root.VideoId.ToString();

            _mediaRouteButton = mediaRouteButton;
            _videoView = videoView;
        }

        public override void OnRouteAdded(MediaRouter router, MediaRouter.RouteInfo route)
        {
            base.OnRouteAdded(router, route);
            _routeCount++;
            _found = true;
        }

        public override void OnRouteSelected(MediaRouter router, MediaRouter.RouteInfo route)
        {
            // The listener and player are created before LaunchReceiver connects, because a
            // successful connection later uses both.
            _selectedDevice = CastDevice.GetFromBundle(route.Extras);
            InitCastClientListener();
            InitRemoteMediaPlayer();
            LaunchReceiver();

            if (_root.TryGetTarget(out var vm))
            {
                vm.TrackRemoteVideoStart();
            }

            base.OnRouteSelected(router, route);
        }

        void InitRemoteMediaPlayer()
        {
            _remoteMediaPlayer = new RemoteMediaPlayer();
            _remoteMediaPlayer.SetOnStatusUpdatedListener(this);
            _remoteMediaPlayer.SetOnMetadataUpdatedListener(this);
        }

        void InitCastClientListener()
        {
            _listener = new CastListener(CloseMediaChannel);
        }

        void LaunchReceiver()
        {
            // Verbose logging is turned on for the cast options, and the listener is given
            // CloseMediaChannel as its callback.
            var builder = GoogleApiCastClass.CastOptions.InvokeBuilder(_selectedDevice, _listener)
                .SetVerboseLoggingEnabled(true);

            // Connection callbacks come to this object, and GoogleApiClientFallback is handed
            // CloseMediaChannel.
            _apiClient = new GoogleApiClient
                .Builder(Android.App.Application.Context, this, new GoogleApiClientFallback(CloseMediaChannel))
                .AddApi(GoogleApiCastClass.Api, builder.Build())
                .Build();

            _apiClient.Connect();
        }

        /// <summary>
        /// Closes the cast session, so the API client is disconnected and the device cleared.
        /// </summary>
        public override void OnRouteUnselected(MediaRouter router, MediaRouter.RouteInfo route)
        {
            CloseMediaChannel();

            if (_root.TryGetTarget(out var vm))
            {
                vm.TrackRemoteVideoCompleted();
            }
        }

        /// <summary>
        /// Set by OnConnectionSuspended, so the next OnConnected re-registers channels instead of
        /// launching the application again.
        /// </summary>
        bool mWaitingForReconnect;

        public void OnConnected(Android.OS.Bundle connectionHint)
        {
            if (mWaitingForReconnect)
            {
                mWaitingForReconnect = false;
                ReconnectChannels(connectionHint);
                return;
            }

            try
            {
                // The launch result arrives asynchronously in OnResult on this object.
                var applicationResult = GoogleApiCastClass.CastApi.LaunchApplication(_apiClient, _applicationId);
                applicationResult.SetResultCallback(this);
            }
            catch (Exception e)
            {
            }
        }

        public void OnConnectionSuspended(int cause)
        {
            mWaitingForReconnect = true;
        }

        /// <summary>
        /// Has two roles. When called with a route before any device is chosen, it only does the
        /// route-selection setup and returns; the video is loaded later from OnResult. Once a
        /// device is set, it loads the video on the receiver. With no device and no route, it does
        /// nothing.
        /// </summary>
        public void StartVideo(MediaRouter.RouteInfo route=null)
        {
            if (_selectedDevice == null && route != null)
            {
                if (route.Extras != null)
                {
                    _selectedDevice = CastDevice.GetFromBundle(route.Extras);
                    InitCastClientListener();
                    InitRemoteMediaPlayer();
                    LaunchReceiver();
                }
                return;
            }

            if (_selectedDevice != null)
            {

                var movieMetadata = new MediaMetadata(MediaMetadata.MediaTypeMovie);
                movieMetadata.PutString(MediaMetadata.KeyTitle, "Fitclub Video");
                // The content type marks the stream as HLS.
                var mediaInfo = new MediaInfo.Builder(VideoUrl)
                    .SetContentType("application/vnd.apple.mpegurl")
                    .SetStreamType(MediaInfo.StreamTypeBuffered)
                    .SetMetadata(movieMetadata)
                    .Build();

               // Subscribed on every load, while CloseMediaChannel removes one subscription.
               _remotePlayerCallback.VideoStarted += RemotePlayerCallbackOnVideoStarted;
             
               // Passing true asks the receiver to start playing as soon as the media loads.
               _remoteMediaPlayer.Load(_apiClient, mediaInfo, true)
                    .SetResultCallback(_remotePlayerCallback);
            }
        }

        private void RemotePlayerCallbackOnVideoStarted(object sender, EventArgs eventArgs)
        {
            // Continues remote playback from the local video view's position, in milliseconds.
            SeekTo(_videoView.CurrentPosition);
        }

        public void Pause()
        {
            // Only a playing remote player is paused, just as Resume only plays a paused one. With
            // no player or no status, nothing is sent.
            if (_remoteMediaPlayer?.MediaStatus?.PlayerState == MediaStatus.PlayerStatePlaying)
            {
                _remoteMediaPlayer.Pause(_apiClient);
            }
        }

        public void Resume()
        {
            if (_remoteMediaPlayer?.MediaStatus?.PlayerState == MediaStatus.PlayerStatePaused)
            {
                _remoteMediaPlayer.Play(_apiClient);
            }
        }

        public void SeekTo(int msec)
        {
            // A seek is sent only once the remote player reports a status.
            if (_remoteMediaPlayer?.MediaStatus != null)
            {
                _remoteMediaPlayer.Seek(_apiClient, msec);
            }
        }

        public void OnStatusUpdated() { }

        public void OnMetadataUpdated() { }

        /// <summary>
        /// Tears down in order. If the application was started, it stops the receiver application
        /// and drops the player's message callbacks. It then disconnects the client if connected
        /// and clears the client, the device and Connected. A second call finds a null client and
        /// only resets the flags.
        /// </summary>
        public void CloseMediaChannel()
        {
            if (_apiClient != null)
            {
                if (mApplicationStarted)
                {
                    try
                    {
                        GoogleApiCastClass.CastApi.StopApplication(_apiClient);
                        if (_remoteMediaPlayer != null)
                        {
                            GoogleApiCastClass.CastApi.RemoveMessageReceivedCallbacks(_apiClient,
                                _remoteMediaPlayer.Namespace);
                            _remoteMediaPlayer = null;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    // Cleared even when stopping threw, so a later close does not try to stop
                    // again.
                    mApplicationStarted = false;
                }

                if (_apiClient.IsConnected)
                {
                    _apiClient.Disconnect();
                }

                _apiClient = null;
            }

            Connected = false;
            _selectedDevice = null;

            _remotePlayerCallback.VideoStarted -= RemotePlayerCallbackOnVideoStarted;
        }

        public void OnResult(Java.Lang.Object result)
        {
            // This is the result of LaunchApplication, and only a successful status starts
            // anything.
            var applicationResult = result.JavaCast<GoogleApiCastClass.IApplicationConnectionResult>();
            var status = applicationResult.Status;
            if (status.IsSuccess)
            {
                Connected = true;
                var applicationMetadata = applicationResult.ApplicationMetadata;
                var sessionId = applicationResult.SessionId;
                var applicationStatus = applicationResult.ApplicationStatus;
                var wasLaunched = applicationResult.WasLaunched;
                mApplicationStarted = true;
                // Called with null so the channel is registered rather than closed, and the video
                // is loaded right after.
                ReconnectChannels(null);
                 StartVideo(null);
            }
        }

        bool mApplicationStarted;

        /// <summary>
        /// A hint saying the receiver application is no longer running closes the session.
        /// Otherwise, the remote player is registered for messages on its namespace.
        /// </summary>
        void ReconnectChannels(Bundle hint)
        {
            if ((hint != null) && hint.GetBoolean(GoogleApiCastClass.ExtraAppNoLongerRunning))
            {
                CloseMediaChannel();
            }
            else
            {
                try
                {
                    GoogleApiCastClass.CastApi.SetMessageReceivedCallbacks(_apiClient, _remoteMediaPlayer.Namespace,
                        _remoteMediaPlayer);
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Hides the base Dispose so callers of this type go through Dispose(true), which also
        /// drops the button and video view references.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _mediaRouteButton = null;
            _videoView = null;
        }
    }

    class RemotePlayerCallback : Java.Lang.Object, IResultCallback
    {

        public event EventHandler VideoStarted;

        public void OnResult(Java.Lang.Object result)
        {
            // This result comes from RemoteMediaPlayer.Load. Success is logged, and only a
            // successful load raises VideoStarted.
            var testObj = result.JavaCast<RemoteMediaPlayer.IMediaChannelResult>();

            CYRINO.Mobile.Util.Logger.Debug($"RemotePlayerCallback is success {testObj.Status.IsSuccess}");
            
            if (testObj.Status.IsSuccess)
                VideoStarted?.Invoke(this, new EventArgs());
        }

    }
}
