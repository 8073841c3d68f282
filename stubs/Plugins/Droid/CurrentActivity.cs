// Stands in for Plugin.CurrentActivity: the activity on top, as the app sets it (BaseActivity, on resume).
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        class CurrentActivityImplementation : Java.Lang.Object, ICurrentActivity
        {
            public Activity Activity { get; set; }
        }
    }
}
