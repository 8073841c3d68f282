/*
 * Casts the exercise video to a Cast device. Selecting a route reads the device from the route
 * extras, creates a disconnect listener and a remote player, and connects a Google API client.
 * Once connected, it launches the receiver app. A successful launch registers the player's
 * channel, loads VideoUrl, and seeks to the local video's position when the load succeeds.
 * Unselecting the route, an app disconnect and a failed connection all end in CloseMediaChannel,
 * which clears the session so a later selection starts fresh.
 */
using System;
using Android.Gms.Cast;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Runtime;
using Android.Support.V7.Media;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises.Details;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.Chromecast;
using static Android.Support.V7.Media.MediaRouter;
using RouteInfo = Android.Support.V7.Media.MediaRouter.RouteInfo;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises.Details
{
	internal class MediaRouterCallback : Callback,
		GoogleApiClient.IConnectionCallbacks,
		IResultCallback,
		RemoteMediaPlayer.IOnStatusUpdatedListener,
		RemoteMediaPlayer.IOnMetadataUpdatedListener
	{
		MediaRouteButtonX _mediaRouteButton;
		VideoViewX _videoView;
		int _routeCount;

		bool _found;
		CastDevice _selectedDevice;
		CastListener _listener;
		GoogleApiClient _apiClient;
		RemoteMediaPlayer _remoteMediaPlayer;
		RemotePlayerCallback _remotePlayerCallback = new RemotePlayerCallback();
		/// <summary>
		/// Weak, so this callback does not keep the view model alive; each tracking call first
		/// checks that it is still there.
		/// </summary>
		private readonly WeakReference<ExerciseDetailViewModel> _root;
		string _applicationId;

		/// <summary>
		/// Copied from the view model at construction and null if its VideoURL is null; this is the
		/// URL the receiver loads.
		/// </summary>
		public string VideoUrl { get; set; }

		/// <summary>
		/// True from a successful launch result until CloseMediaChannel runs.
		/// </summary>
		public bool Connected { get; private set; }

		public MediaRouterCallback(ExerciseDetailViewModel root, string applicationId, MediaRouteButtonX mediaRouteButton, VideoViewX videoView)
		{
			_root = new WeakReference<ExerciseDetailViewModel>(root);
			_applicationId = applicationId;
			VideoUrl = root.VideoURL?.ToString();
			_mediaRouteButton = mediaRouteButton;
			_videoView = videoView;
		}

		public override void OnRouteAdded(MediaRouter router, RouteInfo route)
		{
			base.OnRouteAdded(router, route);
			_routeCount++;
			_found = true;
		}

		public override void OnRouteSelected(MediaRouter router, RouteInfo route)
		{

            _selectedDevice = CastDevice.GetFromBundle(route.Extras);

			// The listener must exist before LaunchReceiver passes it into the cast options. The
			// player must exist before the launch result registers its namespace.
			InitCastClientListener();

			InitRemoteMediaPlayer();

			LaunchReceiver();
            
			if (_root.TryGetTarget(out ExerciseDetailViewModel viewModel))
                viewModel.TrackRemoteVideoStart();

			base.OnRouteSelected(router, route);
		}

		private void InitRemoteMediaPlayer()
		{
			_remoteMediaPlayer = new RemoteMediaPlayer();
			_remoteMediaPlayer.SetOnStatusUpdatedListener(this);
			_remoteMediaPlayer.SetOnMetadataUpdatedListener(this);
		}

		private void InitCastClientListener()
		{
			_listener = new CastListener(CloseMediaChannel);
		}

		private void LaunchReceiver()
		{
			CastClass.CastOptions.Builder apiOptionsBuilder = CastClass.CastOptions
				.InvokeBuilder(_selectedDevice, _listener)
				.SetVerboseLoggingEnabled(true);

			// Connection progress comes back to this object, and failures go to a fallback that
			// closes the channel. Connect returns at once, and results arrive in OnConnected or
			// OnConnectionFailed.
			_apiClient = new GoogleApiClient.Builder(Android.App.Application.Context, this, new GoogleApiClientFallback(CloseMediaChannel))
				.AddApi(CastClass.Api, apiOptionsBuilder.Build())
				.Build();

			_apiClient.Connect();
		}

		public override void OnRouteUnselected(MediaRouter router, RouteInfo route)
		{
			CloseMediaChannel();
			if (_root.TryGetTarget(out ExerciseDetailViewModel viewModel))
                viewModel.TrackRemoteVideoCompleted();
		}

		public void OnConnected(Android.OS.Bundle connectionHint)
		{
			// After OnConnectionSuspended the client reconnects into this same method, and the
			// channels are re-registered instead of launching the app again.
			if (mWaitingForReconnect)
			{
				mWaitingForReconnect = false;
				ReconnectChannels(connectionHint);
			}
			else
			{
				try
				{
					// The launch result arrives in OnResult. If this call throws, the exception is
					// dropped and Connected stays false.
					CastClass.CastApi.LaunchApplication(_apiClient, _applicationId).SetResultCallback(this);
				}
				catch (Exception)
				{
				}
			}
		}
		private bool mWaitingForReconnect;

		public void OnConnectionSuspended(int cause)
		{
			mWaitingForReconnect = true;
		}

		/// <summary>
		/// With a route and no selected device, it only sets up the session and returns, and
		/// OnResult later loads the video. With a device already selected, it loads the video. With
		/// neither, it does nothing.
		/// </summary>
		public void StartVideo(RouteInfo route = null)
		{
			if (_selectedDevice == null && route != null && route.Extras != null)
			{
				_selectedDevice = CastDevice.GetFromBundle(route.Extras);

				InitCastClientListener();

				InitRemoteMediaPlayer();

				LaunchReceiver();

				return;
			}

			if (_selectedDevice != null)
			{
				MediaMetadata mediaMetadata = new MediaMetadata(MediaMetadata.MediaTypeMovie);
				mediaMetadata.PutString(MediaMetadata.MetadataKeyTitle, "Training Video");

				// The content type is fixed to an HLS playlist with a buffered stream type, so
				// VideoUrl must point to such a stream.
				MediaInfo mMediaInfo = new MediaInfo.Builder(VideoUrl)
							 .SetContentType("application/vnd.apple.mpegurl")
							  .SetStreamType(MediaInfo.StreamTypeBuffered)
							 .SetMetadata(mediaMetadata)
							 .Build();

				// After a successful load, the handler seeks the remote player to the local
				// VideoView position, in milliseconds, so playback continues where it was.
				_remotePlayerCallback.VideoStarted += RemotePlayerCallbackOnVideoStarted;
				_remoteMediaPlayer.Load(_apiClient, mMediaInfo, true).SetResultCallback(_remotePlayerCallback);
				
			}
		}

		private void RemotePlayerCallbackOnVideoStarted(object sender, EventArgs eventArgs)
		{
			SeekTo(_videoView.CurrentPosition);
		}

		public void Pause()
		{
			// Acts only once a media status exists and the player is playing. Resume below mirrors
			// this for the paused state.
			if (_remoteMediaPlayer != null && _remoteMediaPlayer.MediaStatus != null && _remoteMediaPlayer.MediaStatus.PlayerState == MediaStatus.PlayerStatePlaying)
			{
				_remoteMediaPlayer.Pause(_apiClient);
			}
		}

		public void Resume()
		{
			if (_remoteMediaPlayer != null && _remoteMediaPlayer.MediaStatus != null && _remoteMediaPlayer.MediaStatus.PlayerState == MediaStatus.PlayerStatePaused)
			{
				_remoteMediaPlayer.Play(_apiClient);
			}
		}

		public void SeekTo(int msec)
		{
			// Before the first media status arrives, seeks are dropped.
			if (_remoteMediaPlayer != null && _remoteMediaPlayer.MediaStatus != null)
			{
				_remoteMediaPlayer.Seek(_apiClient, msec);
			}
		}

		public void OnStatusUpdated()
		{

		}

		public void OnMetadataUpdated()
		{
		
		}

		/// <summary>
		/// Can run repeatedly or before any connection, because each step checks its own state and
		/// the final resets always run. The app is stopped only if a launch succeeded.
		/// </summary>
		public void CloseMediaChannel()
		{
			if (_apiClient != null)
			{
				if (mApplicationStarted)
				{
					try
					{
						CastClass.CastApi.StopApplication(_apiClient);
						if (_remoteMediaPlayer != null)
						{
							CastClass.CastApi.RemoveMessageReceivedCallbacks(_apiClient, _remoteMediaPlayer.Namespace);
							// With the player cleared, Pause, Resume and SeekTo do nothing until a
							// route is selected again.
							_remoteMediaPlayer = null;
						}
					}
					catch (Exception)
					{
					}
					mApplicationStarted = false;
				}
				if (_apiClient.IsConnected)
					_apiClient.Disconnect();
				_apiClient = null;
			}
			Connected = false;
			_selectedDevice = null;
			_remotePlayerCallback.VideoStarted -= RemotePlayerCallbackOnVideoStarted;
		}

		private bool mApplicationStarted;
		public void OnResult(Java.Lang.Object result)
		{
			CastClass.IApplicationConnectionResult connectionResult = result.JavaCast<CastClass.IApplicationConnectionResult>();
			var status = connectionResult.Status;
			if (status.IsSuccess)
			{
				Connected = true;
				var applicationMetadata = connectionResult.ApplicationMetadata;
				var sessionId = connectionResult.SessionId;
				var applicationStatus = connectionResult.ApplicationStatus;
				var wasLaunched = connectionResult.WasLaunched;

				mApplicationStarted = true;

				// The channel is registered before loading. StartVideo without a route then takes
				// its loading branch, since a device is selected.
				ReconnectChannels(null);
				StartVideo();
			}
		}

		private void ReconnectChannels(Android.OS.Bundle hint)
		{
			// If the reconnect hint says the receiver app is no longer running, the session is
			// torn down instead of re-registered.
			if ((hint != null) && hint.GetBoolean(CastClass.ExtraAppNoLongerRunning))
			{
				CloseMediaChannel();
			}
			else
			{
				try
				{
					CastClass.CastApi.SetMessageReceivedCallbacks(_apiClient, _remoteMediaPlayer.Namespace, _remoteMediaPlayer);
				}
				catch (Exception)
				{
				}
			}
		}

		public void Dispose()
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
}
