/*
 * List adapter that builds each workout row as a WorkoutListViewItem and uses the
 * ItemWorkoutListCell layout for all of them.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Browse;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Adapters
{
    public class WorkoutListViewAdapter : MvxAdapter
    {
        public WorkoutListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        { }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new WorkoutListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // The templateId supplied by the caller is ignored and replaced with
            // ItemWorkoutListCell, so every row, new or recycled, uses that layout.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.ItemWorkoutListCell);
        }
    }
}
