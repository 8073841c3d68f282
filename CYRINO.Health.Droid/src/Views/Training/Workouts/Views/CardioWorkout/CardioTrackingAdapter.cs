/*
 * Pager adapter that picks each page's layout from the type of its item: the map tab view model
 * gets the map layout and the cardio tracking view model gets the image page layout. The base
 * class inflates and binds the chosen template. Any other item type yields a null view.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
	public class CardioTrackingAdapter : MvxBindablePagerAdapter
	{
		public CardioTrackingAdapter(Context context) :
			base(context)
		{
		}

		public CardioTrackingAdapter(Context context, IMvxAndroidBindingContext bindingContext) :
			base(context, bindingContext)
		{
		}

		protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
		{
			View view = null;

			// The incoming templateId is ignored and replaced in each case.
			switch (source)
			{
				case CardioTrackingMapTabViewModel vm:
					templateId = Resource.Layout.cardio_tracking_map_view;
					view = base.GetBindableView(convertView, source, parent, templateId);
					break;
				case CardioTrackingViewModel vm:
					templateId = Resource.Layout.cardio_tracking_page_view_image;
					view = base.GetBindableView(convertView, source, parent, templateId);
					break;
			}

			return view;
		}
	}
}
