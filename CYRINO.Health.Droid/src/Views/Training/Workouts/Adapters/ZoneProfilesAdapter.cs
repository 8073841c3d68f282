/*
 * Zone profile list adapter that puts every row in the ItemZoneProfilesIcon layout and shows in it
 * a settings icon tinted with the app's primary colour.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.Droid.BindingContext;

using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Overview;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Adapters
{
    public class ZoneProfilesAdapter : ZoneProfilesOverviewListViewAdapter 
    {
        public ZoneProfilesAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            View itemView = base.GetBindableView(convertView, dataContext, parent, Resource.Layout.ItemZoneProfilesIcon);

            // The layout must contain ltProfileImage. The icon is set again on every bind, so
            // recycled rows get it too.
            var image = itemView.FindViewById<ImageView>(Resource.Id.ltProfileImage);

            image.SetImageResource(Resource.Drawable.icon_14_settings);

            var drawable = image.Drawable;

            // The tint is skipped if the resource yields no drawable.
            if (drawable != null)
            {
                drawable.SetTint(ColorSettings.PrimaryColor.ToAndroidColor());
            }

            return itemView;
        }
    }
}
