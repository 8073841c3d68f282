/*
 * Cast listener that ignores status and volume changes. When the receiver application disconnects,
 * it runs the action given at construction, if one was given.
 */
using System;
using Android.App;
using Android.Gms.Cast;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises.Details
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
