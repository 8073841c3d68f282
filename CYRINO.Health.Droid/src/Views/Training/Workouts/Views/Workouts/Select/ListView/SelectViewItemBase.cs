/*
 * Runs a row tap through one guarded sequence: the row awaits an animation helper on the tapped
 * view, executes the bound item's CardCommand, then keeps a shared flag set for 800 ms so that
 * further taps are dropped.
 */
using CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Core;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Select.ListView
{
    public class SelectViewItemBase : MvxListItemView
    {
        protected TrainingHomeItemModel Model => DataContext as TrainingHomeItemModel;

        public SelectViewItemBase(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflater, dataContext, parent, templateId)
        {
        }

        /// <summary>
        /// Static, so it is shared by every instance of this class and its subclasses. While one
        /// row is selecting, taps on any other row also return early.
        /// </summary>
        private static bool inSelection;

        protected async Task Select(View animateView)
        {
            if (Model == null || inSelection)
            {
                return;
            }

            inSelection = true;

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(animateView);

            // Model is read again after the await because DataContext can change meanwhile. A null
            // model or a null command skips execution, but the 800 ms lock still runs.
            Model?.CardCommand?.Execute();

            // Prevent multiple clicks
            await Task.Delay(800);

            inSelection = false;
        }
    }
}
