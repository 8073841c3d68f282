/*
 * Row for an ordinary zone entry. It adds nothing to the base list item view, so it shows only
 * what its layout and bindings supply.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared
{
    public class ProfileViewZoneListViewItem : MvxListItemView
    {
        public ProfileViewZoneListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {

        }
    }
}
