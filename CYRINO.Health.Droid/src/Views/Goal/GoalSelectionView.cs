/*
 * Fragment for GoalSelectionViewModel using the GoalSelectionView layout, shown in the root
 * navigation container with slide-left animations. Its only other setting gives its
 * back-navigation base class the scrollableScreen view group as the scrolling container.
 */
using Android.Runtime;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Goal
{
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel),
        Resource.Id.container, true,
        Resource.Animation.fragment_slide_left_enter,
        Resource.Animation.fragment_slide_left_exit,
        Resource.Animation.fragment_slide_left_enter,
        Resource.Animation.fragment_slide_left_exit)]
    [Register("lt.app.health.droid.views.goal.GoalSelectionView")]
    public class GoalSelectionView : BaseBackNavigationFragment<GoalSelectionViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.GoalSelectionView;

        protected override int? ScrollingViewGroupId => Resource.Id.scrollableScreen;
    }
}
