/*
 * List item view for a workout. A tap on its btnWorkoutItem layout clears the pressed state and
 * awaits DelayCommandInOrderMaterialAnimationToPlay on the whole item, then calls the model's
 * Selected. A static flag, shared by every workout item, ignores taps until 800 ms after that
 * call.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Browse
{
	public class WorkoutListViewItem : MvxListItemView
	{
		private WorkoutItemBaseViewModel model => DataContext as WorkoutItemBaseViewModel;
		private static bool inSelection;

		public WorkoutListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
		{
			Content.FindViewById<RelativeLayoutX>(Resource.Id.btnWorkoutItem).Click += Button_Click;
		}

        private async void Button_Click(object sender, System.EventArgs e)
        {
            if (model == null || inSelection)
                return;

            inSelection = true;

            var actionView = sender as View;
            // Clears the tapped view's pressed look before the animation delay starts.
            if (actionView != null)
                actionView.Pressed = false;
            
			await Animations.DelayCommandInOrderMaterialAnimationToPlay(this);
            // Checked again because the model is read from DataContext, which can change during
            // the awaited animation.
            if (model != null)
                model.Selected();
            
            await Task.Delay(800);
            inSelection = false;
        }
	}
}
