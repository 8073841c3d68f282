/*
 * Recycler adapter for the zone recap list that picks one of three row layouts: a header, a zone
 * row or an anaerobic threshold row. GetItemViewType chooses the type and InflateViewForHolder
 * maps it to a layout. The layout is inflated through the binding context so the row binds to its
 * item.
 */
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Zones
{
	public class SeeRecapZonesListViewAdapter : MvxRecyclerAdapterX
	{
		private const int AnaerobicItem = 2;
		private const int ZoneItem = 1;
		private const int HeaderItem = 0;

		public SeeRecapZonesListViewAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
		{

		}

		public override int GetItemViewType(int position)
		{
			object item = GetItem(position);
			// This is checked before the item's type, so position 0 is always the header whatever
			// it holds.
			if (position == 0)
				return HeaderItem;
			if (item is PrifileAnaerobicThresholdListViewModel)
				return AnaerobicItem;

			return ZoneItem;
		}

		protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
		{
			int resourceId = 0;
			switch (viewType)
			{
				case HeaderItem:
					resourceId = Resource.Layout.recap_zones_list_header;
					break;
				case ZoneItem:
					resourceId = Resource.Layout.recap_zone_info_list_item;
					break;
				case AnaerobicItem:
					resourceId = Resource.Layout.recap_profile_anaerobicthreshold_item_info;
					break;
			}
			return bindingContext.BindingInflate(resourceId, parent, false);
		}
	}
}
