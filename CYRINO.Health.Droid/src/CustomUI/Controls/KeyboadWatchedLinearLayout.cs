using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    public enum ScrollDirection
    {
        Up,
        Down,
        /// <summary>
        /// None means no scroll direction applies.
        /// </summary>
        None
    }

    /// <summary>
    /// The args parameter is named isShown, but it is KeyboardEventArgs.
    /// </summary>
    public delegate void KeyboardEventHandler(object sender, KeyboardEventArgs isShown);

    /// <summary>
    /// Preserve stops the linker from stripping this delegate.
    /// </summary>
    [Preserve]
    public delegate void ScreenChangedEventHandler(object sender, ScreenChangedEventArgs e);

    /// <summary>
    /// Carries no data; the event tells only that the screen changed.
    /// </summary>
    public class ScreenChangedEventArgs : System.EventArgs
    {
    }
}
