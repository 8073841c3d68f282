/*
 * Cast listener that ignores application status and volume changes and forwards only an
 * application disconnect to an optional callback. A null callback makes the disconnect a no-op.
 */
using System;
using Android.Gms.Cast;

namespace CYRINO.Health.Droid.Views.Video.Listeners
{
    internal class CastListener : CastClass.Listener
    {
        private readonly Action _actionDisconnected;

        public CastListener(Action actionDisconnected)
        {
            _actionDisconnected = actionDisconnected;
        }

        public override void OnApplicationStatusChanged()
        {
        }

        public override void OnVolumeChanged()
        {
        }

        public override void OnApplicationDisconnected(int statusCode)
        {
            _actionDisconnected?.Invoke();
        }
    }
}
