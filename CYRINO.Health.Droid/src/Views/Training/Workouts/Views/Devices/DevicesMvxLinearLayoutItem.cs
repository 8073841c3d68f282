/*
 * List item view for one device. A tap on its content awaits
 * DelayCommandInOrderMaterialAnimationToPlay on this item, then runs the device model's Select
 * command. A static busy flag, shared by every device item, drops further taps on all of them
 * until 300 ms after the command.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Devices
{
    public class DevicesMvxLinearLayoutItem : MvxListItemView
    {
        DeviceViewModel model => DataContext as DeviceViewModel;
        static bool isBusy;

        public DevicesMvxLinearLayoutItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            Content.Click += View_Click;
        }

        private async void View_Click(object sender, System.EventArgs e)
        {
            if (model == null || isBusy)
                return;

            isBusy = true;

            await Animations.DelayCommandInOrderMaterialAnimationToPlay(this);
            model?.Select?.Execute();
            // Keeps the flag set for 300 ms after Execute returns, so quick repeat taps on any
            // device item are ignored.
            await Task.Delay(300);
            isBusy = false;
        }
    }
}
