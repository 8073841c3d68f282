/*
 * MediaRouteButton subclass registered under its own Java name for use in layouts. Every
 * constructor leads to the three-argument one, which defaults the style attribute to
 * mediaRouteButtonStyle and installs a new MediaRouteDialogFactory.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;


namespace CYRINO.Health.Droid.CustomUI.Controls.Chromecast
{
	[Register("lt.health.droid.customui.controls.MediaRouteButtonX")]
	public class MediaRouteButtonX : MediaRouteButton
	{
		public MediaRouteButtonX(Context context) : this(context, null)
		{
		}

		public MediaRouteButtonX(Context context, IAttributeSet attrs) : this(context, attrs,
			Resource.Attribute.mediaRouteButtonStyle)
		{
		}

		public MediaRouteButtonX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
			defStyleAttr)
		{
			DialogFactory = new MediaRouteDialogFactory();
		}
	}
}
