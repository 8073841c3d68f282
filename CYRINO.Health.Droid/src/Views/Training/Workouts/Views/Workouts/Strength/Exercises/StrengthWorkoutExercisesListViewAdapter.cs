/*
 * Adapter that builds a StrengthWorkoutExerciseListViewItem for each exercise, so each row gets
 * that item's tap handling.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Exercises
{
    public class StrengthWorkoutExercisesListViewAdapter : MvxAdapter
    {
        public StrengthWorkoutExercisesListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new StrengthWorkoutExerciseListViewItem(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // The incoming templateId is ignored and every row inflates the exercise item layout,
            // so the list has a single kind of row.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.listitem_workout_strength_exercise);
        }
    }
}
