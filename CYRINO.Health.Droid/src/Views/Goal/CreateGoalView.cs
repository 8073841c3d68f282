/*
 * Android fragment for CreateGoalViewModel, placed in the root navigation activity's
 * RootNavigationView container. Its generic base does the work; here it only sets the layout, a
 * close icon in place of the home icon, and AdjustPan, so the soft keyboard pans the window
 * instead of resizing it.
 */
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Goal
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.RootNavigationView, true)]
    [Register("lt.app.health.droid.views.goal.CreateGoalView")]
    public class CreateGoalView : BaseBackNavigationFragment<CreateGoalViewModel>
    {
        private Button _saveButton;

        protected override int FragmentLayoutId => Resource.Layout.create_goal_fragment;
        protected override int? HomeIconId => Resource.Drawable.close_button_64_pt;
        protected override SoftInput SoftInputMode => SoftInput.AdjustPan;
    }
}
