/*
 * Connection-failure listener that runs the supplied teardown action whenever a Google API client
 * fails to connect. The action is called without a null check, so it must not be null.
 */
using System;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Java.Lang;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises.Details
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
			_tearDown();
		}
	}
}
