/*
 * Shows the first-time health assessment screen as a back-navigable fragment in the root frame of
 * RootNavigationViewModel, supplying only its own layout id.
 */
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.HealthAssessment
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true)]
    [Android.Runtime.Register("lt.app.health.droid.views.HealthAssessmentFirstTimeView")]
    public class HealthAssessmentFirstTimeView : BaseBackNavigationFragment<HealthAssessmentFirstTimeViewModel>
    {
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // View creation is left wholly to BaseBackNavigationFragment.
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        protected override int FragmentLayoutId { get; } = Resource.Layout.HealthAssessmentFirstTimeView;


    }
}
