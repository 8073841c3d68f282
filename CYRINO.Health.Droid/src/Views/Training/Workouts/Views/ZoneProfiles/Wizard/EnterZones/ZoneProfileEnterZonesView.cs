/*
 * Wizard step that lists the zones for entry and offers next and back buttons. Before the base
 * fragment builds the view, it switches the activity window to pan for the keyboard. It then sets
 * the title and installs the zone list adapter, which takes the fragment's binding context for its
 * rows. Both buttons wait for the press animation and then run their view model command; unlike
 * the AT step, they do not hide the keyboard first.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.List;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Binding.Droid.Views;
using CYRINO.Health.Droid.CustomUI.Controls;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones
{
    /// <summary>
    /// On the back stack like the other wizard steps; Back goes through BackCommand.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.ContentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in,
          Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.zoneprofiles.wizard.enterzones.ZoneProfileEnterZonesView")]
    public class ZoneProfileEnterZonesView : BaseBackNavigationFragment<ZoneProfileEnterZonesViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.ZoneProfileEnterZonesView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Applies to the whole activity window and is not restored here, so it stays in effect
            // after this step; panning keeps the focused field visible instead of resizing the
            // list.
            Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            Init(view);
            return view;
        }

        private void Init(View view)
        {
            view.FindViewById<TextViewX>(Resource.Id.tvEnterZonesTitle).Text = AppRes.Strings.EnterZones;
            view.FindViewById<ButtonX>(Resource.Id.btnNext).Click += BtnNext_Click;
            view.FindViewById<ButtonX>(Resource.Id.btnBack).Click += BtnBack_Click;
            var listView = view.FindViewById<MvxListView>(Resource.Id.lvEnterZonesList);
            // The adapter picks row layouts by position, so the list's items must keep the header
            // at position 0 and the threshold row at position 3.
            listView.Adapter = new EnterProfileZonesListViewAdapter(Context, BindingContext);
        }

        private async void BtnNext_Click(object sender, System.EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.NextCommand?.Execute(null);
        }

        private async void BtnBack_Click(object sender, System.EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.BackCommand?.Execute(null);
        }
    }
}
