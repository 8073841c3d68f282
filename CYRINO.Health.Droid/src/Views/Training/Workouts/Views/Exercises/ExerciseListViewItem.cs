/*
 * List item view for an exercise. Clicks on its llWorkoutItem container await
 * DelayCommandInOrderMaterialAnimationToPlay on that container, then run the model's
 * OpenExerciseCommand.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Exercises
{
	public class ExerciseListViewItem : MvxListItemView
    {
		private ExerciseItemModel model => DataContext as ExerciseItemModel;
		/// <summary>
		/// Static, so one selection in progress blocks taps on every exercise item until 800 ms
		/// after the command runs.
		/// </summary>
		private static bool inSelection;

		public ExerciseListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
		{
			Content.FindViewById<RelativeLayoutX>(Resource.Id.llWorkoutItem).Click += Button_Click;
		}

		private async void Button_Click(object sender, System.EventArgs e)
		{
			if (model == null || inSelection)
				return;

			inSelection = true;

			await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
			model?.OpenExerciseCommand?.Execute();

			await Task.Delay(800);
			inSelection = false;
		}
	}
}
