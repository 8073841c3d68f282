/*
 * Header row of the zone list. Its constructor sets the two column titles to the localized Zone
 * and Range strings once, when the row is built, so the texts do not depend on the row's data
 * context.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared
{
    public class ProfileZonesHeaderListViewItem : MvxListItemView
    {
        public ProfileZonesHeaderListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            Content.FindViewById<TextViewX>(Resource.Id.tvType).Text = AppRes.Strings.Zone;
            Content.FindViewById<TextViewX>(Resource.Id.tvRange).Text = AppRes.Strings.Range;
        }
    }
}
