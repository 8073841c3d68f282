/*
 * Relays a Google API client connection failure to a caller-supplied teardown action; the
 * ConnectionResult details are ignored and the action is invoked directly.
 */
using System;
using Android.Gms.Common;
using Android.Gms.Common.Apis;

namespace CYRINO.Health.Droid.Views.Video.Callbacks
{
    internal class GoogleApiClientFallback : Java.Lang.Object, GoogleApiClient.IOnConnectionFailedListener
    {
        private readonly Action _tearDown;

        public GoogleApiClientFallback(Action tearDown)
        {
            _tearDown = tearDown;
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            _tearDown.Invoke();
        }
    }
}
