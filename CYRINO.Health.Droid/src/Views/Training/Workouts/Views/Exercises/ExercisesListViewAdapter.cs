/*
 * List adapter for exercises. It creates ExerciseListViewItem views, which carry the tap handling,
 * and inflates every row from one exercise item layout whatever template id is passed.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises
{
    public class ExercisesListViewAdapter : MvxAdapter
    {
        public ExercisesListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            // Called only when no view can be reused, so each row's click handler is attached
            // once, at creation.
            return new ExerciseListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.ExercisesListItemView);
        }
    }
}
