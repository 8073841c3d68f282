/*
 * Opens a video URL in an installed app that can handle it, with a MIME type guessed from the
 * URL's file name. The public Open passes on only the URL. Any failure to start the viewer is
 * logged and shown to the user as a short toast.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Services
{
    public class NativeVideoPlayerOpener : INativeVideoPlayerOpener
    {
        private void Open(string url)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            try
            {
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                // The type is guessed from the name's extension, so which app is chosen depends on
                // how the URL ends.
                intent.SetDataAndType(Android.Net.Uri.Parse(url), Java.Net.URLConnection.GuessContentTypeFromName(url));
                activity.StartActivity(intent);
            }
            catch (ActivityNotFoundException e)
            {
                Logger.Error(e.TraceMessage());
                Toast.MakeText(activity.BaseContext, "Unable to play video", ToastLength.Short).Show();
            }
            catch (Exception e)
            {
                Logger.Error(e.TraceMessage());
                Toast.MakeText(activity.BaseContext, "Unable to play video", ToastLength.Short).Show();
            }
        }

        public void Open(string url, bool isSavePositionNeeded, ScreenName screenName)
        {
            Open(url);
        }
    }
}
