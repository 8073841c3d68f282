/*
 * Shows the zones computed from the threshold as a titled list, with Next and Back buttons.
 * OnCreateView lets the base fragment inflate the layout and then wires the title, the list
 * adapter and both button handlers. Each click first awaits the pressed button's animation delay
 * and then hands off to the view model: Next runs NextCommand, while Back awaits the view model's
 * OnBackPressed.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAT;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared;
using MvvmCross.Binding.Droid.Views;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterAT
{
    /// <summary>
    /// Review screen for the zones computed from the threshold; on the back stack like the other
    /// steps.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.ContentFrame, true,
                                  Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out,
                                  Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.zoneprofiles.wizard.enterat.ZoneProfileViewATZonesView")]
    public class ZoneProfileViewATZonesView : BaseBackNavigationFragment<ZoneProfileViewATZonesViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.ZoneProfileViewATZonesView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Init has to run after the base call, because it looks up its views in the layout
            // that call returns.
            Init(view);
            return view;
        }

        private void Init(View view)
        {
            view.FindViewById<TextViewX>(Resource.Id.tvViewATZonesTitle).Text = AppRes.Strings.HereAreZoneResults;
            // The adapter is given this fragment's BindingContext, which its rows use for their
            // bindings.
            var listView = view.FindViewById<MvxListView>(Resource.Id.lvList);
            // This list uses the shared read-only zones adapter, not the zone entry adapter.
            listView.Adapter = new SeeProfileZonesListViewAdapter(Context, BindingContext);

            // The handlers go onto the buttons of the newly inflated layout each time OnCreateView
            // runs.
            view.FindViewById<ButtonX>(Resource.Id.btnNext).Click += BtnNext_Click;
            view.FindViewById<ButtonX>(Resource.Id.btnBack).Click += BtnBack_Click;
        }

        private async void BtnNext_Click(object sender, System.EventArgs e)
        {
            // The delay is awaited so the button's animation can play before navigation replaces
            // the screen.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.NextCommand?.Execute(null);
        }

        /// <summary>
        /// Back uses the view model's own back handling, and unlike Next it needs ViewModel to be
        /// set.
        /// </summary>
        private async void BtnBack_Click(object sender, System.EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            // This is awaited, so the handler finishes only after the view model's back handling
            // does.
            await ViewModel.OnBackPressed();
        }
    }
}
