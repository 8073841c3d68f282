/*
 * Shows the health assessment as a pager of step pages in the root frame. Each page is built by
 * HealthAssessmentStepTabAdapter with this fragment's binding context. After the base view is
 * created, it sets the adapter and turns off both of the pager's direction flags.
 */
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.HealthAssessment.Adapters;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.HealthAssessment
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true)]
    [Android.Runtime.Register("lt.app.health.droid.views.HealthAssessmentView")]
    public class HealthAssessmentView : BaseBackNavigationFragment<HealthAssessmentViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.HealthAssessmentView;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var resultView = base.OnCreateView(inflater, container, savedInstanceState);

            var pagerView = resultView.FindViewById<BindableViewPagerWithCustomDirection>(Resource.Id.viewPager);
            // The Activity is passed as the context the adapter uses for each page's list layout
            // manager.
            pagerView.Adapter = new HealthAssessmentStepTabAdapter(Activity, BindingContext);
            pagerView.IsRightToLeftDirectionEnabled = false;
            pagerView.IsLeftToRightDirectionEnabled = false;

            return resultView;
        }
    }
}
