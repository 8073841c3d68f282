/*
 * Adapter for the zone entry list that gives row 0 a header layout, row 3 a threshold layout and
 * every other row a zone entry layout. GetBindableView discards the template id it is handed and
 * picks one from the item's position. CreateBindableView then builds the row class that matches
 * that layout.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.List
{
    public class EnterProfileZonesListViewAdapter : MvxAdapter
    {
        public EnterProfileZonesListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext) { }

        /// <summary>
        /// Must stay equal to the number of distinct values GetItemViewType returns (0, 1 and 2),
        /// because Android requires every view type to be below this count for recycling.
        /// </summary>
        public override int ViewTypeCount => 3;

        /// <summary>
        /// Same split as GetItemContextTepmplateID: position 0 gives type 0, position 3 gives type
        /// 2 and anything else type 1, so a recycled view always matches the layout chosen for its
        /// position.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position == 0)
            {
                return 0;
            }
            if (position == 3)
            {
                return 2;
            }
            return 1;
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            if (templateId == Resource.Layout.ProfileZonesHeaderListViewItem)
            {
                return new ProfileZonesHeaderListViewItem(Context,
                                                          BindingContext.LayoutInflaterHolder,
                                                          dataContext, parent, templateId);
            }
            if (templateId == Resource.Layout.ProfileAnaerobicThresholdListViewItem)
            {
                return new ProfileAnaerobicThresholdListViewItem(Context,
                                                                 BindingContext.LayoutInflaterHolder,
                                                                 dataContext, parent, templateId);
            }
            return new ProfileEnterZoneListViewItem(Context,
                                                    BindingContext.LayoutInflaterHolder,
                                                    dataContext, parent, templateId);
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent,
                                                int templateId)
        {
            templateId = GetItemContextTepmplateID(dataContext);
            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }

        private int GetItemContextTepmplateID(object dataContext)
        {
            // The position comes from looking the item up in the adapter, not from the caller; for
            // example the fourth item, at position 3, gets the threshold layout.
            var position = GetPosition(dataContext);
            if (position == 0)
            {
                return Resource.Layout.ProfileZonesHeaderListViewItem;
            }
            if (position == 3)
            {
                return Resource.Layout.ProfileAnaerobicThresholdListViewItem;
            }
            return Resource.Layout.ProfileEnterZoneListViewItem;
        }
    }
}
