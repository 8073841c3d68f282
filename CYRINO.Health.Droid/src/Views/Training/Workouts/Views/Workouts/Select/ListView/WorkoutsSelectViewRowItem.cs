/*
 * List row that sends taps on its inflated Content view to the base class's guarded Select,
 * passing Content as the view to animate.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

using Android.Support.V4.Widget;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Droid.Support.V7.RecyclerView;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Select.ListView
{
    public class WorkoutsSelectViewRowItem : SelectViewItemBase
    {
        public WorkoutsSelectViewRowItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId, bool isLast)
            : base(context, layoutInflater, dataContext, parent, templateId)
        {
            // Subscribed once per construction. The handler is async void, so the click event
            // returns at once while Select goes on.
            Content.Click += ContentHolder_Click;
        }

        private async void ContentHolder_Click(object sender, System.EventArgs e)
        {
           await Select(Content);
        }
    }
}
