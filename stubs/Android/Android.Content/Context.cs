// Stands in for Android.Content.Context and ContextWrapper: the app's files, preferences, package and
// system services, kept under Android.Runtime.Host.DataFolder.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual string PackageName => Host.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Resources Resources => Resources.Instance;
        public virtual Resources.Theme Theme { get; } = new Resources.Theme();
        public string GetString(int resId) => Resources.GetString(resId);
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(Resources, set, attrs);
        public virtual Java.IO.File FilesDir => Folder("files");
        public virtual Java.IO.File CacheDir => Folder("cache");


        static Java.IO.File Folder(string name)
        {
            var path = Path.Combine(Host.DataFolder, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual void StartActivity(Intent intent) => Android.App.ActivityThread.Start(intent, null, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public ComponentName StartService(Intent service) { Android.App.Service.Start(service); return new ComponentName(this, service.Component); }
        public bool StopService(Intent service) => Android.App.Service.Stop(service.Component, false);
        public bool BindService(Intent service, IServiceConnection conn, Bind flags) { Android.App.Service.Bind(service, conn, flags); return true; }

        public const string InputMethodService = "input_method", LocationService = "location", NotificationService = "notification",
            AudioService = "audio", KeyguardService = "keyguard", LayoutInflaterService = "layout_inflater", BluetoothService = "bluetooth",
            ConnectivityService = "connectivity", WindowService = "window", PrintService = "print", FingerprintService = "fingerprint";

        static readonly System.Collections.Generic.Dictionary<string, Java.Lang.Object> services = new System.Collections.Generic.Dictionary<string, Java.Lang.Object>();

        // One service object per name, made on first use; a name with no stand-in gives null.
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
                return Android.Views.LayoutInflater.From(this);
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                    services[name] = service = MakeService(name);
                return service;
            }
        }

        static Java.Lang.Object MakeService(string name)
        {
            switch (name)
            {
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case NotificationService: return new Android.App.NotificationManager();
                case AudioService: return new Android.Media.AudioManager();
                case KeyguardService: return new Android.App.KeyguardManager();
                case LocationService: return new Android.Locations.LocationManager();
                // Connectivity, window and print give null here; Android gives a manager object
                // for each.
                default: return null;
            }
        }
        /// <summary>
        /// Every permission counts as granted here; Android reports Denied until the user grants a
        /// runtime permission.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
    }

    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768 }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context context) { BaseContext = context; }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context BaseContext { get; private set; }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context context, int themeResId) : base(context) { }
        protected ContextThemeWrapper(Context context) : base(context) { }
        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// The theme id is ignored here, unlike Android, which applies it to the context's theme.
        /// </summary>
        public virtual void SetTheme(int resid) { }
    }
}
