/*
 * Result callback for a remote media load. It logs whether the request succeeded and raises
 * VideoStarted only on success, so a failed load gives subscribers no signal.
 */
using System;
using Android.Gms.Cast;
using Android.Gms.Common.Apis;
using Android.Runtime;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises.Details
{
	internal class RemotePlayerCallback : Java.Lang.Object, IResultCallback
	{
		public event EventHandler VideoStarted;

		public void OnResult(Java.Lang.Object result)
		{
			RemoteMediaPlayer.IMediaChannelResult mediaStatusResult = result.JavaCast<RemoteMediaPlayer.IMediaChannelResult>();
			Logger.Debug(string.Format("RemotePlayerCallback is success {0}", mediaStatusResult.Status.IsSuccess));
			if (mediaStatusResult.Status.IsSuccess)
				VideoStarted?.Invoke(this, new EventArgs());
		}
	}
}
