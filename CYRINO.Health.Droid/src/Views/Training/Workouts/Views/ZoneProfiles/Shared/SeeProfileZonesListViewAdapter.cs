/*
 * Adapter for the zone results list that picks the kind of row from the item's position. Position
 * 0 gets a header row, position 3 an anaerobic threshold row, and every other position an ordinary
 * zone row. GetBindableView finds the item's position and picks a layout, then CreateBindableView
 * maps that layout to the row class. GetItemViewType applies the same position rule so recycled
 * views are only reused for matching rows. Because the positions are fixed, the order of items in
 * the source decides which item gets which row.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared
{
    public class SeeProfileZonesListViewAdapter : MvxAdapter
    {
        public override int ViewTypeCount
        {
            // Three view types: 0 for the header, 1 for an ordinary zone and 2 for the anaerobic
            // threshold, matching what GetItemViewType returns.
            get { return 3; }
        }

        public SeeProfileZonesListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        public override int GetItemViewType(int position)
        {
            // This rule must match GetItemContextTepmplateID; for example, position 3 gives type 2
            // here and the anaerobic layout there.
            if (position == 0)
            {
                return 0;
            }
            else if (position == 3)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            // Any layout other than the header or anaerobic one falls through to an ordinary zone
            // row.
            if (templateId == Resource.Layout.listitem_workout_zoneprofile_header_zones)
            {
                return new ProfileZonesHeaderListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            else if (templateId == Resource.Layout.listitem_workout_zoneprofile_viewzone_anaerobic)
            {
                return new ProfileAnaerobicThresholdListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
            else
            {
                return new ProfileViewZoneListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            }
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // The templateId passed in is replaced by one derived from the item's position.
            templateId = GetItemContextTepmplateID(dataContext);

            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }

        private int GetItemContextTepmplateID(object dataContext)
        {
            int position = GetPosition(dataContext);

            if (position == 0)
            {
                return Resource.Layout.listitem_workout_zoneprofile_header_zones;
            }
            else if (position == 3)
            {
                return Resource.Layout.listitem_workout_zoneprofile_viewzone_anaerobic;
            }
            else
            {
                return Resource.Layout.listitem_workout_zoneprofile_viewzone_common;
            }
        }
    }
}
