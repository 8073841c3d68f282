/*
 * Adapter for the zone-profile overview list that creates a ZoneProfilesOverviewListViewItem per
 * profile, so each row gets its select and info tap handling.
 */
using Android.Content;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Overview
{
    public class ZoneProfilesOverviewListViewAdapter : MvxAdapter
    {
        public ZoneProfilesOverviewListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {

        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new ZoneProfilesOverviewListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // Every row uses the zone-profile layout whatever templateId arrives, so the list has
            // one kind of row.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.listitem_workout_zoneprofile);
        }
    }
}
