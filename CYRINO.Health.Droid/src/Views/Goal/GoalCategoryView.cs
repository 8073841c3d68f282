/*
 * Fragment for GoalCategoryViewModel built from the GoalCategoryFragment layout, placed in the
 * root navigation container with slide animations. It has no logic of its own and only names
 * scrollableScreen as the scrolling view group for its back-navigation base class.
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
    [Register("lt.app.health.droid.views.goal.GoalCategoryView")]
    public class GoalCategoryView : BaseBackNavigationFragment<GoalCategoryViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.GoalCategoryFragment;
        protected override int? ScrollingViewGroupId => Resource.Id.scrollableScreen;
    }
}
