/*
 * Android fragment for SelectFromPreviosGoalsViewModel, hosted in the root navigation container.
 * It only supplies its layout and names goals_list as the scrolling view group its base fragment
 * uses.
 */
using Android.Runtime;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Goal
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.RootNavigationView, true)]
    [Register("lt.app.health.droid.views.goal.SelectFromPreviosGoalsView")]
    public class SelectFromPreviosGoalsView : BaseBackNavigationFragment<SelectFromPreviosGoalsViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.select_from_previous_goals_fragment;
        protected override int? ScrollingViewGroupId => Resource.Id.goals_list;
    }
}
