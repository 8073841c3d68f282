/*
 * Forwards GPS on/off changes to a listener, reporting a state only when it differs from the last
 * one reported. On each provider-change broadcast it reads the state from LocationManager instead
 * of from the intent.
 */
using Android.Content;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using Android.Locations;
using GpsStatus = CYRINO.Health.Core.Enums.GpsStatus;

namespace CYRINO.Health.Droid.Infrastructure
{
	public class GpsStatusReceiver : BroadcastReceiver
	{
		private readonly IOnGpsStatusChanged _listener;
		/// <summary>
		/// Starts at the enum's default value, so a first broadcast that reports that same status
		/// is not passed on.
		/// </summary>
		private GpsStatus _prevStatus;

		public GpsStatusReceiver(IOnGpsStatusChanged listener)
		{
			_listener = listener;
		}

		public override void OnReceive(Context context,
			Intent intent)
		{
			var gpsStatus = GetGpsStatus(context);

			// The last status is updated only when the listener is notified, so broadcasts with
			// other actions never change it.
			if (_prevStatus != gpsStatus &&
				intent.Action.Equals("android.location.PROVIDERS_CHANGED"))
			{
				_listener?.OnGpsStatusChanged(gpsStatus);
				_prevStatus = gpsStatus;
			}
		}

		private GpsStatus GetGpsStatus(Context context)
        {
	        if (!((LocationManager)context.GetSystemService(Context.LocationService))
		        .IsProviderEnabled(LocationManager.GpsProvider))
                return GpsStatus.Disabled;

            return GpsStatus.Enabled;
        }
	}
}
