/*
 * Adapter for the device list. It inflates every item from one fixed layout whatever template id
 * the caller passes. Each new item view gets the carb image on its ivCheckbox before it is
 * returned.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Devices
{
    public class DevicesMvxLinearLayoutAdapter : MvxAdapterWithChangedEvent
    {
        public DevicesMvxLinearLayoutAdapter(Context context) : base(context)
        {

        }
        
        protected override Android.Views.View GetBindableView(Android.Views.View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.DevicesMvxLinearLayout);
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            var item = new DevicesMvxLinearLayoutItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            // This runs only when the base adapter creates a view, not when it rebinds a reused
            // one, so the image is set once per view.
            item.Content.FindViewById<ImageView>(Resource.Id.ivCheckbox).SetImageResource(Resource.Drawable.carb);

            return item;
        }
    }
}
