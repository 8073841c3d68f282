/*
 * Pager adapter that picks each page's layout from the runtime type of its source view model.
 * Overview view models get the overview subscreen and equipment view models get the equipment
 * subscreen. The caller's templateId is replaced before the base adapter inflates and binds the
 * view.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Video
{
    public class WorkoutVideoTabAdapter : MvxBindablePagerAdapter
    {
        public WorkoutVideoTabAdapter(Context context) : base(context)
        {
        }

        public WorkoutVideoTabAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context,
            bindingContext)
        {
        }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            View view = null;
            // Only these two source types produce a page. Any other source returns null without
            // calling the base adapter, and the incoming templateId is never used.
            if (source is VideoTabOverviewViewModel)
            {
                templateId = Resource.Layout.fragment_subscreen_video_overview;
                view = base.GetBindableView(convertView, source, parent, templateId);
            }
            else if (source is VideoTabEquipmentViewModel)
            {
                templateId = Resource.Layout.fragment_subscreen_video_equipment;
                view = base.GetBindableView(convertView, source, parent, templateId);
            }

            return view;
        }
    }
}
