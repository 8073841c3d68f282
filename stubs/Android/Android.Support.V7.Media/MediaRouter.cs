// Stands in for the support media router (Android.Support.V7.Media, MediaRouteButton): no cast device is
// ever found, so no route but the phone's own is selected.
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.Support.V7.Media
{
    public sealed class MediaRouteSelector : Java.Lang.Object
    {
        public sealed class Builder : Java.Lang.Object
        {
            public Builder AddControlCategory(string category) => this;
            public MediaRouteSelector Build() => new MediaRouteSelector();
        }
    }

    public sealed class MediaRouter : Java.Lang.Object
    {
        public const int CallbackFlagPerformActiveScan = 1;
        static readonly MediaRouter instance = new MediaRouter();
        readonly RouteInfo phone = new RouteInfo();

        public static MediaRouter GetInstance(Context context) => instance;
        public RouteInfo DefaultRoute => phone;
        public RouteInfo SelectedRoute => phone;
        /// <summary>
        /// The callback is neither kept nor called in this stub, whereas the support router calls
        /// it as routes are added, selected and unselected.
        /// </summary>
        public void AddCallback(MediaRouteSelector selector, Callback callback, int flags) { }
        public void RemoveCallback(Callback callback) { }
        /// <summary>
        /// The route is ignored, so SelectedRoute stays the phone route, unlike the support router.
        /// </summary>
        public void SelectRoute(RouteInfo route) { }

        public sealed class RouteInfo : Java.Lang.Object
        {
            public Bundle Extras => null;
            public string Name => "Phone";
        }

        public abstract class Callback : Java.Lang.Object
        {
            public virtual void OnRouteAdded(MediaRouter router, RouteInfo route) { }
            public virtual void OnRouteSelected(MediaRouter router, RouteInfo route) { }
            public virtual void OnRouteUnselected(MediaRouter router, RouteInfo route) { }
        }
    }
}

namespace Android.Support.V7.App
{
    public class MediaRouteButton : Android.Views.View
    {
        public MediaRouteButton(Context context) : base(context) { }
        public MediaRouteButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MediaRouteButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public MediaRouteDialogFactory DialogFactory { get; set; }
    }

    public class MediaRouteDialogFactory : Java.Lang.Object
    {
    }
}
