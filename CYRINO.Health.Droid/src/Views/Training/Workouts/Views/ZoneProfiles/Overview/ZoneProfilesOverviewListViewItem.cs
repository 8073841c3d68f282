/*
 * A zone-profile row with two tap targets, each of which runs a command after an animation. The
 * container runs the model's SelectCommand and the info icon runs its ViewCommand. Both handlers
 * share one static flag: while either runs, and for 800 ms after its command, taps on both targets
 * of every row are ignored.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview;
using MvvmCross.Binding.Droid.Views;
using System;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using System.Threading.Tasks;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Overview
{
    public class ZoneProfilesOverviewListViewItem : MvxListItemView
    {
        ZoneProfileSelectItemModel model => DataContext as ZoneProfileSelectItemModel;

        /// <summary>
        /// Static, so it is shared by all rows of this type and by both click handlers.
        /// </summary>
        static bool inSelection;

        public ZoneProfilesOverviewListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            Content.FindViewById<ImageView>(Resource.Id.ivInfo).Click += IvInfo_Click;
            Content.FindViewById<LinearLayout>(Resource.Id.container).Click += Content_Click;
        }

        private async void Content_Click(object sender, System.EventArgs e)
        {
            if (model is null || inSelection)
            {
                return;
            }

            inSelection = true;

            // The animation plays on the tapped container itself.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            model?.SelectCommand?.Execute(null);

            await Task.Delay(800);

            inSelection = false;
        }

        private async void IvInfo_Click(object sender, System.EventArgs e)
        {
            if (model is null || inSelection)
            {
                return;
            }

            inSelection = true;

            // Unlike the container tap, the selection transition plays on the whole row Content
            // rather than on the tapped icon.
            await Animations.AnimateTransitionSelection(Content);

            model?.ViewCommand?.Execute(null);

            await Task.Delay(800);

            inSelection = false;
        }
    }
}
