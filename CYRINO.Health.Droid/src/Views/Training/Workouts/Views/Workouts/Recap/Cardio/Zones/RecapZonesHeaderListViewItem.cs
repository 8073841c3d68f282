/*
 * Header row for the zone list. Once the base constructor has inflated the template into Content,
 * it fills the four column titles from localized app strings, with a literal percent sign for the
 * last column.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Resources;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Zones
{
	public class RecapZonesHeaderListViewItem : MvxListItemView
	{
		public RecapZonesHeaderListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
		{

			// Each lookup assumes the template contains this id.
			Content.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvZoneTitle).Text = AppRes.Strings.Zone;
			Content.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvZoneBPM).Text = AppRes.Strings.Range;
			Content.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvZoneTotalTime).Text = AppRes.Strings.TotalTime;
			Content.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvZonePercentage).Text = "%";
		}
	}
}
