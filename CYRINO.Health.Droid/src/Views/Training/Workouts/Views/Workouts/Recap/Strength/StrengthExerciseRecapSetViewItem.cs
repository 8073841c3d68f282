/*
 * Builds one set row of a strength exercise recap. It inflates the set layout into itself, then
 * copies the set label and the reps and lbs counts from the model into text views, taking the
 * titles from localized strings. The values are written once here rather than bound, so the row
 * shows the model as it was at construction.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Strength
{
	// strength_workout_recap_set_view_item.xml
	public class StrengthExerciseRecapSetViewItem : RelativeLayout
	{
		public StrengthExerciseRecapSetViewItem(Context context, IMvxAndroidBindingContext bindingContext, StrengthExerciseRecapSetItemModel model) : base(context)
		{
			View root = bindingContext.BindingInflate(Resource.Layout.strength_workout_recap_set_view_item, this);

			root.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvExerciseSet).Text = model.Set;
			root.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvExerciseRepsTitle).Text = CYRINO.Health.Core.Resources.AppRes.Strings.StrengthWorkoutRecapReps;
			root.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvExerciseReps).Text = model.RepsCount.ToString();
			root.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvExerciseLbsTitle).Text = CYRINO.Health.Core.Resources.AppRes.Strings.StrengthWorkoutRecapLbs;
			root.FindViewById<Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.tvExerciseLbs).Text = model.LbsCount.ToString();
		}
	}
}
