/*
 * Wizard step that shows the zone results for the age-based profile. Init sets the title, wires
 * the buttons and gives the zones list a SeeProfileZonesListViewAdapter, so the rows follow that
 * adapter's position rules. Next and Back both wait for the material animation on the tapped
 * button. Next then runs the view model's NextCommand, and Back awaits its OnBackPressed.
 */
using System;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAge;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterAge
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.workout.droid.views.zoneprofiles.wizard.enterage.ZoneProfileViewAgeZonesView")]
    public class ZoneProfileViewAgeZonesView : BaseBackNavigationFragment<ZoneProfileViewAgeZonesViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.fragment_zoneprofile_wizard_enterage_zonesview;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            Init(view);
            return view;
        }

        private void Init(View view)
        {
            view.FindViewById<TextViewX>(Resource.Id.titleTV).Text = AppRes.Strings.HereAreZoneResults;
            // The adapter gets this fragment's BindingContext, so its rows are inflated and bound
            // through this view.
            view.FindViewById<MvvmCross.Binding.Droid.Views.MvxListView>(Resource.Id.zonesLV).Adapter = new SeeProfileZonesListViewAdapter(Context, BindingContext);

            view.FindViewById<ButtonX>(Resource.Id.btnNext).Click += BtnNext_Click;
            view.FindViewById<ButtonX>(Resource.Id.btnBack).Click += BtnBack_Click;
        }

        private async void BtnNext_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.NextCommand?.Execute(null);
        }

        private async void BtnBack_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            // Back awaits the view model's OnBackPressed, whereas Next only executes a command.
            await ViewModel.OnBackPressed();
        }
    }
}
