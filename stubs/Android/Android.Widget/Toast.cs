// Stands in for Android.Widget.Toast: the text goes to the log.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => new Toast(text?.ToString());

        public Android.Views.View View { get; set; }
        public void SetGravity(Android.Views.GravityFlags gravity, int xOffset, int yOffset) { }
        /// <summary>
        /// Only writes the text to the log; Android shows it on screen.
        /// </summary>
        public void Show() => Log.Info("Toast", text);
        public void Cancel() { }
    }
}
