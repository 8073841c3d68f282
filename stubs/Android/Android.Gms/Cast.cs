// Stands in for Google Play services (Android.Gms.Common, Android.Gms.Common.Apis, Android.Gms.Cast): Play
// services are there, but no cast device is ever found (see MediaRouter), so the cast API is never reached.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Gms.Common.Apis;

namespace Android.Gms.Common
{
    public sealed class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        /// <summary>
        /// ErrorCode is always 0, the same as Success, even on the result passed to
        /// OnConnectionFailed.
        /// </summary>
        public int ErrorCode { get; }
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => false;
    }
}

namespace Android.Gms.Common.Apis
{
    public interface IResult : IJavaObject
    {
        Statuses Status { get; }
    }

    public interface IResultCallback : IJavaObject
    {
        void OnResult(Java.Lang.Object result);
    }

    public sealed class Statuses : Java.Lang.Object
    {
        public bool IsSuccess { get; }
    }

    // A call that never completes: there is no device to answer it.
    public class PendingResult : Java.Lang.Object
    {
        public void SetResultCallback(IResultCallback callback) { }
    }

    public sealed class Api : Java.Lang.Object
    {
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        readonly IOnConnectionFailedListener failed;

        GoogleApiClient(IOnConnectionFailedListener failed) { this.failed = failed; }

        public bool IsConnected { get; private set; }
        /// <summary>
        /// Connect always reports failure on the main loop and never calls OnConnected, so
        /// IsConnected stays false, unlike Android.
        /// </summary>
        public void Connect() => Handler.Main.Post(() => failed?.OnConnectionFailed(new Android.Gms.Common.ConnectionResult()));
        public void Disconnect() => IsConnected = false;

        public interface IConnectionCallbacks : IJavaObject
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener : IJavaObject
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            readonly IOnConnectionFailedListener failed;
            /// <summary>
            /// The connection callbacks are dropped here, so OnConnected and OnConnectionSuspended
            /// never run.
            /// </summary>
            public Builder(Context context, IConnectionCallbacks connected, IOnConnectionFailedListener failed) { this.failed = failed; }
            public Builder AddApi(Api api, Java.Lang.Object options) => this;
            public GoogleApiClient Build() => new GoogleApiClient(failed);
        }
    }
}

namespace Android.Gms.Cast
{
    public sealed class CastDevice : Java.Lang.Object
    {
        /// <summary>
        /// This always gives null here, unlike Android, which reads the device from the extras.
        /// </summary>
        public static CastDevice GetFromBundle(Bundle extras) => null;
    }

    public static class CastMediaControlIntent
    {
        public static string CategoryForRemotePlayback(string applicationId) => "com.google.android.gms.cast.CATEGORY_CAST/" + applicationId;
    }

    public static class CastClass
    {
        public const string ExtraAppNoLongerRunning = "com.google.android.gms.cast.EXTRA_APP_NO_LONGER_RUNNING";
        public static Api Api { get; } = new Api();
        public static ICastApi CastApi { get; } = new NoCastApi();

        public interface IApplicationConnectionResult : IResult
        {
            Java.Lang.Object ApplicationMetadata { get; }
            string SessionId { get; }
            string ApplicationStatus { get; }
            bool WasLaunched { get; }
        }

        public interface ICastApi : IJavaObject
        {
            PendingResult LaunchApplication(GoogleApiClient client, string applicationId);
            PendingResult StopApplication(GoogleApiClient client);
            void SetMessageReceivedCallbacks(GoogleApiClient client, string @namespace, IMessageReceivedCallback callbacks);
            void RemoveMessageReceivedCallbacks(GoogleApiClient client, string @namespace);
        }

        public interface IMessageReceivedCallback : IJavaObject
        {
        }

        sealed class NoCastApi : Java.Lang.Object, ICastApi
        {
            public PendingResult LaunchApplication(GoogleApiClient client, string applicationId) => new PendingResult();
            public PendingResult StopApplication(GoogleApiClient client) => new PendingResult();
            public void SetMessageReceivedCallbacks(GoogleApiClient client, string @namespace, IMessageReceivedCallback callbacks) { }
            public void RemoveMessageReceivedCallbacks(GoogleApiClient client, string @namespace) { }
        }

        public abstract class Listener : Java.Lang.Object
        {
            public virtual void OnApplicationStatusChanged() { }
            public virtual void OnVolumeChanged() { }
            public virtual void OnApplicationDisconnected(int statusCode) { }
        }

        public sealed class CastOptions : Java.Lang.Object
        {
            public static Builder InvokeBuilder(CastDevice castDevice, Listener castListener) => new Builder();

            public sealed class Builder : Java.Lang.Object
            {
                public Builder SetVerboseLoggingEnabled(bool enabled) => this;
                public CastOptions Build() => new CastOptions();
            }
        }
    }

    public class RemoteMediaPlayer : Java.Lang.Object, CastClass.IMessageReceivedCallback
    {
        public string Namespace => "urn:x-cast:com.google.cast.media";
        public MediaStatus MediaStatus => null;
        public void SetOnStatusUpdatedListener(IOnStatusUpdatedListener listener) { }
        public void SetOnMetadataUpdatedListener(IOnMetadataUpdatedListener listener) { }
        public PendingResult Load(GoogleApiClient client, MediaInfo info, bool autoplay) => new PendingResult();
        public PendingResult Play(GoogleApiClient client) => new PendingResult();
        public PendingResult Pause(GoogleApiClient client) => new PendingResult();
        public PendingResult Seek(GoogleApiClient client, long position) => new PendingResult();

        public interface IOnStatusUpdatedListener : IJavaObject { void OnStatusUpdated(); }
        public interface IOnMetadataUpdatedListener : IJavaObject { void OnMetadataUpdated(); }
        public interface IMediaChannelResult : IResult { }
    }

    public sealed class MediaStatus : Java.Lang.Object
    {
        public const int PlayerStatePlaying = 2, PlayerStatePaused = 3;
        public int PlayerState { get; }
    }

    public sealed class MediaMetadata : Java.Lang.Object
    {
        public const int MediaTypeMovie = 1;
        public const string KeyTitle = "com.google.android.gms.cast.metadata.TITLE", MetadataKeyTitle = KeyTitle;
        public MediaMetadata(int mediaType) { }
        public void PutString(string key, string value) { }
    }

    public sealed class MediaInfo : Java.Lang.Object
    {
        public const int StreamTypeBuffered = 1;

        public sealed class Builder : Java.Lang.Object
        {
            public Builder(string contentId) { }
            public Builder SetContentType(string contentType) => this;
            public Builder SetStreamType(int streamType) => this;
            public Builder SetMetadata(MediaMetadata metadata) => this;
            public MediaInfo Build() => new MediaInfo();
        }
    }
}
