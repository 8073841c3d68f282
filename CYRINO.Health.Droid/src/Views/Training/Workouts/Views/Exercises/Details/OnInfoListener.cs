/*
 * Media player info listener that toggles a progress view. The view is shown when buffering starts
 * and hidden when buffering ends or video rendering starts. These three events return true as
 * handled, and any other event returns false.
 */
using Android.Media;
using Android.Runtime;
using Android.Views;
using CYRINO.Mobile.Util;
using MediaPlayer = Android.Media.MediaPlayer;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises.Details
{
	internal class OnInfoListener : Java.Lang.Object, MediaPlayer.IOnInfoListener
	{
		View _progressBar;

		public OnInfoListener(View progressBar)
		{
			_progressBar = progressBar;
		}

		public bool OnInfo(MediaPlayer mp, [GeneratedEnum] MediaInfo what, int extra)
		{
			Logger.Debug($"OnInfo {what}");
			switch (what)
			{
				case MediaInfo.BufferingStart:
					_progressBar.Visibility = ViewStates.Visible;
					return true;
				case MediaInfo.BufferingEnd:
					_progressBar.Visibility = ViewStates.Gone;
					return true;
				case MediaInfo.VideoRenderingStart:
					_progressBar.Visibility = ViewStates.Gone;
					return true;
			}

			return false;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				// The view reference is released only on explicit disposal.
				_progressBar = null;
			}
			
		}
	}
}
