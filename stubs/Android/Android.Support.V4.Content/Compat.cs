// Stands in for the Android.Support.V4 compat helpers (ContextCompat, ResourcesCompat, PermissionChecker,
// FileProvider, ActivityCompat, NotificationCompat, ViewCompat, GravityCompat, NestedScrollingChildHelper): every permission
// is granted; drawables and fonts are named by their resource id.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
    }

    public static class PermissionChecker
    {
        public const int PermissionGranted = 0, PermissionDenied = -1;
        public static int CheckSelfPermission(Context context, string permission) => PermissionGranted;
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// The URI is built from the authority and the escaped file name alone, while FileProvider
        /// in the support library maps the file's path through the paths declared in its provider
        /// metadata.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse($"content://{authority}/{System.Uri.EscapeDataString(file.Name)}");
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        /// <summary>
        /// The theme is ignored here, whereas ResourcesCompat resolves themed attributes with it.
        /// </summary>
        public static Drawable GetDrawable(Resources res, int id, Resources.Theme theme) => res.GetDrawable(id);
        public static int GetColor(Resources res, int id, Resources.Theme theme) => res.GetColor(id);
        public static Typeface GetFont(Context context, int id) => Typeface.Create(Android.Runtime.Host.ResourceName("font", id), TypefaceStyle.Normal);
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void InvalidateOptionsMenu(Android.App.Activity activity) => activity.InvalidateOptionsMenu();
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public static class ViewCompat
    {
        public static ViewPropertyAnimatorCompat Animate(View view) => new ViewPropertyAnimatorCompat(view.Animate());
    }

    public sealed class ViewPropertyAnimatorCompat : Java.Lang.Object
    {
        readonly ViewPropertyAnimator animator;
        internal ViewPropertyAnimatorCompat(ViewPropertyAnimator animator) { this.animator = animator; }
        public ViewPropertyAnimatorCompat Alpha(float value) { animator.Alpha(value); return this; }
        public ViewPropertyAnimatorCompat TranslationX(float value) { animator.TranslationX(value); return this; }
        public ViewPropertyAnimatorCompat TranslationY(float value) { animator.TranslationY(value); return this; }
        /// <summary>
        /// Duration, start delay and interpolator are dropped here, while the support library
        /// passes each to the view's animator.
        /// </summary>
        public ViewPropertyAnimatorCompat SetDuration(long value) => this;
        public ViewPropertyAnimatorCompat SetStartDelay(long value) => this;
        public ViewPropertyAnimatorCompat SetInterpolator(Android.Views.Animations.IInterpolator value) => this;
        public void Start() => animator.Start();
    }

    public static class GravityCompat
    {
        public const int Start = 8388611, End = 8388613;
    }

    public interface INestedScrollingChild : Android.Runtime.IJavaObject
    {
    }

    // Nested scrolling needs a scrolling parent, and nothing scrolls here.
    public class NestedScrollingChildHelper : Java.Lang.Object
    {
        public NestedScrollingChildHelper(View view) { }
        public bool NestedScrollingEnabled { get; set; }
        public bool HasNestedScrollingParent => false;
        public bool StartNestedScroll(int axes) => false;
        public void StopNestedScroll() { }
        public bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
        public bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
        public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
        public bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
    }
}

namespace Android.Support.V4.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            readonly Android.App.Notification.Builder builder;
            public Builder(Android.Content.Context context) { builder = new Android.App.Notification.Builder(context); }
            public Builder SetContentTitle(string title) { builder.SetContentTitle(title); return this; }
            public Builder SetContentText(string text) { builder.SetContentText(text); return this; }
            /// <summary>
            /// The icon is dropped, unlike NotificationCompat.Builder, which sets it on the
            /// notification.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Android.App.Notification Build() => builder.Build();
        }
    }
}
