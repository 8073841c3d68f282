// Stands in for Android.App.Activity: one screen. ActivityThread calls its lifecycle; its window holds the
// content view, which is attached while the activity has been resumed at least once and not destroyed.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Lifecycle calls come from ActivityThread on the main looper rather than from the system. The
    /// options menu is built once, on the first resume, and after that only InvalidateOptionsMenu
    /// rebuilds it.
    /// </summary>
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Activity : ContextThemeWrapper
    {
        Window window;
        internal ActivityState State;
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public Activity() : base(Application.Context) { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public Window Window => window ?? (window = new Window(this));
        public IWindowManager WindowManager => Window.WindowManager;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => State == ActivityState.Destroyed;
        public bool IsTaskRoot => ActivityThread.Activities.Count > 0 && ActivityThread.Activities[0] == this;
        public View CurrentFocus => Window.CurrentFocus;
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public Application Application => (Application)Application.Context;
        public virtual string Title { get; set; }
        /// <summary>
        /// The value is only stored. Unlike Android, setting it turns no screen and restarts
        /// nothing.
        /// </summary>
        public ScreenOrientation RequestedOrientation { get; set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPostResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnAttachedToWindow() { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        // As on Android, the menu is made again on the next turn of the main loop.
        public virtual void InvalidateOptionsMenu()
        {
            Handler.Main.Post(() => { if (OptionsMenu != null) CreateOptionsMenu(); });
        }

        // The options menu the system made after the first resume; the host lists and selects its items.
        public IMenu OptionsMenu { get; private set; }

        internal void CreateOptionsMenu()
        {
            var menu = new Menu(this);
            OnCreateOptionsMenu(menu);
            DispatchCreateOptionsMenu(menu);
            OnPrepareOptionsMenu(menu);
            DispatchPrepareOptionsMenu(menu);
            OptionsMenu = menu;
        }

        // An item of the options menu, or the toolbar's up button (Android.Resource.Id.Home), as if tapped.
        public bool PerformOptionsItem(int itemId)
        {
            var item = OptionsMenu?.FindItem(itemId) ?? (itemId == Android.Resource.Id.Home ? new Menu(this).Add(0, itemId, 0, "Up") : null);
            return item != null && item.IsEnabled && (OnOptionsItemSelected(item) || DispatchOptionsItemSelected(item));
        }

        internal virtual void DispatchCreateOptionsMenu(IMenu menu) { }
        internal virtual void DispatchPrepareOptionsMenu(IMenu menu) { }
        internal virtual bool DispatchOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        // Lets FragmentActivity move its fragments along with the activity.
        internal virtual void DispatchState(ActivityState state) { }

        public virtual void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.Content);
        }

        public virtual void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;
        public View FindViewById(int id) => Window.FindViewById(id);

        public virtual void Finish() => ActivityThread.Finish(this);
        public void FinishAffinity() => ActivityThread.FinishAffinity(this);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public override void StartActivity(Intent intent) => ActivityThread.Start(intent, this, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.Start(intent, this, requestCode);
        /// <summary>
        /// The body is empty, so no transition is played, unlike Android, which uses the given
        /// animations.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Handler.Main.Post(action);
        }

        // Every permission is granted at once; the answer comes back on the main loop as on a device.
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Handler.Main.Post(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => Permission.Granted)));

        /// <summary>
        /// This always returns false, unlike Android, which answers true after the user has denied
        /// the permission once without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
    }

    public abstract class ActionBar : Java.Lang.Object
    {
    }

    internal enum ActivityState { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }
}
