/*
 * Adds nothing to MvxListItemView; the row's content and bindings come entirely from the given
 * template id.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Zones
{
	public class RecapZoneInfoListViewItem : MvxListItemView
	{
		public RecapZoneInfoListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
		{
		}
	}
}
