/*
 * A list row for one strength-workout exercise. Tapping its container plays the material
 * animation, then asks the parent model's OpenExerciseCommand to open this row's exercise. A
 * shared flag ignores further taps while that happens.
 */
using Android.Content;
using Android.Gms.Cast;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.Views;
using System.Threading.Tasks;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength.Exercises
{
    public class StrengthWorkoutExerciseListViewItem : MvxListItemView
    {
        StrengthWorkoutExerciseItemModel model => DataContext as StrengthWorkoutExerciseItemModel;

        /// <summary>
        /// Static, so one flag is shared by every row of this type: while any row handles a tap,
        /// taps on all rows are ignored.
        /// </summary>
        static bool inSelection;

        public StrengthWorkoutExerciseListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            Content.FindViewById<RelativeLayoutX>(Resource.Id.container).Click += Button_Click;
        }

        private async void Button_Click(object sender, System.EventArgs e)
        {
            if (model is null || inSelection)
            {
                return;
            }

            inSelection = true;

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(this);

            // The command lives on the parent model, and the row's own model is passed as its
            // parameter.
            model?.ParentModel.OpenExerciseCommand?.Execute(model);

            // The flag stays set for 800 ms after the command, so repeat taps in that window do
            // nothing.
            await Task.Delay(800);

            inSelection = false;
        }
    }
}
