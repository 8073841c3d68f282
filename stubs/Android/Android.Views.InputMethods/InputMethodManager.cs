// Stands in for Android.Views.InputMethods: the soft keyboard, which is never shown.
using System;

namespace Android.Views.InputMethods
{
    public enum ImeAction { ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsActive => false;
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
        /// <summary>
        /// Nothing is ever shown, so the result is false even where Android would open the
        /// keyboard.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags) => false;
    }

    [Flags]
    public enum ImeFlags { NoFullscreen = 0x2000000, NoEnterAction = 0x40000000 }

    public class EditorInfo : Java.Lang.Object
    {
        public ImeFlags ImeOptions { get; set; }
    }

    public interface IInputConnection : Android.Runtime.IJavaObject
    {
    }
}
