/*
 * List item view for a training home card. It finds its llListViewItemContainer at construction.
 * Its click handler awaits DelayCommandInOrderMaterialAnimationToPlay on that container, then runs
 * the model's CardCommand. A static flag, shared by every such item, ignores taps until 800 ms
 * later.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.TrainingHome
{
    public class TrainingHomeListViewItem : MvxListItemView
    {
        private TrainingHomeItemModel model => DataContext as TrainingHomeItemModel;
        private static bool inSelection;
        /// <summary>
        /// Looked up once in the constructor and used as the handler's animation target.
        /// </summary>
        LinearLayout llContentHolder;

        public TrainingHomeListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            llContentHolder = Content.FindViewById<LinearLayout>(Resource.Id.llListViewItemContainer);
        }

        private async void LLContentHolder_Click(object sender, System.EventArgs e)
        {
            if (model == null || inSelection)
                return;

            inSelection = true;
            
			await Animations.DelayCommandInOrderMaterialAnimationToPlay(llContentHolder);
			model?.CardCommand?.Execute();
            await Task.Delay(800);
            inSelection = false;
        }
    }
}
