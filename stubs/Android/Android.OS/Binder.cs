// Stands in for Android.OS.IBinder and Binder: a token and the channel a bound service gives its clients.
using Android.Runtime;

namespace Android.OS
{
    public interface IBinder : IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
