/*
 * Lays a transparent overlay across a support map fragment so that every press and release on the
 * map is reported to a listener, while the touch itself still goes through the normal dispatch.
 * OnCreateView adds the overlay as the top child of the map's view. The overlay reaches the
 * listener through its owning fragment, so SetListener is expected to run before the first touch.
 */
using Android.Content;
using Android.Gms.Maps;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio
{
	public class CusomMapFragment : SupportMapFragment
	{
		IMapOnTouchListener _listener;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);
			TouchableWrapper touchableWrapper = new TouchableWrapper(Activity, this);
			touchableWrapper.SetBackgroundColor(Color.Transparent);
			(view as ViewGroup).AddView(touchableWrapper, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
			return view;
		}

		public void SetListener(IMapOnTouchListener listener)
		{
			_listener = listener;
		}


		private class TouchableWrapper : FrameLayout
		{
			CusomMapFragment _fragment;

			public TouchableWrapper(Context context, CusomMapFragment fragment) : base(context)
			{
				_fragment = fragment;
			}
			public override bool DispatchTouchEvent(MotionEvent ev)
			{
				switch (ev.Action)
				{
					case MotionEventActions.Down:
						_fragment._listener.OnTouch();
						break;
					case MotionEventActions.Up:
						_fragment._listener.OnTouch();
						break;
				}
				// The event is handed on to the normal dispatch instead of being consumed here.
				return base.DispatchTouchEvent(ev);
			}
		}
		public interface IMapOnTouchListener
		{
			void OnTouch();
		}
	}
}
