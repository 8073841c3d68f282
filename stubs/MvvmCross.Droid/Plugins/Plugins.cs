// Stands in for the Droid parts of the MvvmCross plugins the app loads (each a Plugin the core's plugin
// manager finds by name, MvvmCross.Plugins.<name>.Droid.Plugin): PhoneCall, WebBrowser and Email
// start the dialler, the browser and the mail app with an Intent from the top activity; File keeps
// its files in the application's files folder; the fused Location part, which the app names in its
// bootstrap, registers nothing the app calls.
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.PhoneCall.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.RegisterType<IMvxPhoneCallTask, MvxPhoneCallTask>();
        }
    }

    public class MvxPhoneCallTask : IMvxPhoneCallTask
    {
        public void MakePhoneCall(string name, string number)
        {
            MvxAndroidTask.StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number)));
        }
    }

    /// <summary>
    /// Starts an Intent from the top activity, or as a new task when there is none.
    /// </summary>
    internal static class MvxAndroidTask
    {
        public static void StartActivity(Intent intent)
        {
            var activity = Mvx.TryResolve<IMvxAndroidCurrentTopActivity>(out var top) ? top.Activity : null;
            if (activity == null)
            {
                Application.Context.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
            }
            else
            {
                activity.StartActivity(intent);
            }
        }
    }
}

namespace MvvmCross.Plugins.WebBrowser.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.RegisterType<IMvxWebBrowserTask, MvxWebBrowserTask>();
        }
    }

    public class MvxWebBrowserTask : IMvxWebBrowserTask
    {
        public void ShowWebPage(string url)
        {
            PhoneCall.Droid.MvxAndroidTask.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }
    }
}

namespace MvvmCross.Plugins.Email.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.RegisterType<IMvxComposeEmailTask, MvxComposeEmailTask>();
        }
    }

    public class MvxComposeEmailTask : IMvxComposeEmailTask
    {
        public void ComposeEmail(string to, string cc = null, string subject = null, string body = null, bool isHtml = false, string dialogTitle = null)
        {
            var email = new Intent(Intent.ActionSend).SetType(isHtml ? "text/html" : "text/plain");
            email.PutExtra(Intent.ExtraEmail, new[] { to ?? string.Empty });
            if (cc != null)
            {
                email.PutExtra("android.intent.extra.CC", new[] { cc });
            }

            email.PutExtra(Intent.ExtraSubject, subject ?? string.Empty);
            email.PutExtra(Intent.ExtraText, body ?? string.Empty);
            PhoneCall.Droid.MvxAndroidTask.StartActivity(Intent.CreateChooser(email, dialogTitle ?? string.Empty));
        }
    }
}

namespace MvvmCross.Plugins.File.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            var store = new MvxFileStore(Application.Context.FilesDir.AbsolutePath);
            Mvx.RegisterSingleton<IMvxFileStore>(store);
            Mvx.RegisterSingleton<IMvxFileStoreAsync>(store);
        }
    }
}

namespace MvvmCross.Plugins.Location.Fused.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.RegisterSingleton<IMvxLocationWatcher>(new FusedLocationWatcher());
        }
    }

    // The host has no Play services' fused provider (the GPS is LocationManager's, which the cardio route reads):
    // every start reports that the service is unavailable.
    public class FusedLocationWatcher : IMvxLocationWatcher
    {
        public void Start(MvxLocationOptions options, System.Action<MvxGeoLocation> success, System.Action<MvxLocationError> error)
        {
            error?.Invoke(new MvxLocationError("ServiceUnavailable"));
        }

        public void Stop()
        {
        }
    }
}
