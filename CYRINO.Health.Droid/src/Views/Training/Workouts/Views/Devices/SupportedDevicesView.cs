/*
 * Fragment screen for SupportedDevicesViewModel that only supplies its layout id. MvxFragmentX
 * registers it with RootNavigationViewModel and the navigation_home id, adds it to the back stack,
 * and slides it up on enter and down on exit.
 */
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Devices
{
    /// <summary>
    /// The pop animations repeat the enter and exit ones, so going back also slides up and then
    /// down.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.navigation_home, addToBackStack: true,
            enterAnimation: Resource.Animation.design_fragment_slide_in_up, exitAnimation: Resource.Animation.design_fragment_slide_out_down,
            popEnterAnimation: Resource.Animation.design_fragment_slide_in_up, popExitAnimation: Resource.Animation.design_fragment_slide_out_down
        )]
    [global::Android.Runtime.Register("lt.workout.droid.views.devices.SupportedDevicesView")]
    public class SupportedDevicesView : BaseBackNavigationFragment<SupportedDevicesViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.SupportedDevicesView;
    }
}
