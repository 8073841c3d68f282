/*
 * Builds one exercise card of a strength recap: the exercise name as its title, then a set row for
 * each of the model's sets. The rows are appended in list order into the llSets container and
 * share the same binding context.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Strength
{
	public class StrengthExerciseRecapViewItem : LinearLayout
	{
		public StrengthExerciseRecapViewItem(Context context, IMvxAndroidBindingContext bindingContext, StrengthExerciseRecapItemModel model) : base(context)
		{
			View root = bindingContext.BindingInflate(Resource.Layout.strength_workout_recap_view_item, this);

			root.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvExerciseTitle).Text = model.ExerciseName;

			LinearLayout llSets = root.FindViewById<LinearLayout>(Resource.Id.llSets);
			if (model.Sets.Count == 0)
			{
				// Gone rather than Invisible, so an exercise without sets takes no space for the
				// empty container.
				llSets.Visibility = ViewStates.Gone;
			}
			
			foreach (var item in model.Sets)
			{
				llSets.AddView(new StrengthExerciseRecapSetViewItem(Context, bindingContext, item));
			}
		}
	}
}
