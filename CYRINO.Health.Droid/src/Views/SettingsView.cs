/*
 * Settings screen for SettingsViewModel, shown as a back-navigation fragment in the root content
 * frame with slide animations. Its lifecycle overrides only forward to the base class, so its
 * behavior comes from the base fragment and the fragment_settings layout.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using MvvmCross.Core.ViewModels;
using Android.OS;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views
{
    [Register("lt.app.health.droid.views." + nameof(SettingsView))]
    [MvvmCross.Core.ViewModels.MvxViewForAttribute(typeof(SettingsViewModel))]
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame_container, true, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)]
    public class SettingsView : BaseBackNavigationFragment<SettingsViewModel>
    {
        /// <summary>
        /// Layout id fixed at construction and inflated by the base fragment.
        /// </summary>
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_settings;

        /// <summary>
        /// Returns the base fragment's view unchanged.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
        }
    }
}
