/*
 * Back-navigation fragment for StrengthWorkoutSubtypeListViewModel, placed in the root content
 * frame, using the shared fragment_sub_type_list layout with recyclerVideoTypeList as its
 * scrolling view.
 */
using Android.Runtime;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Training.SubTypeList
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.app.health.droid.views.StrengthWorkoutSubtypeListView")]
    public class StrengthWorkoutSubtypeListView : BaseBackNavigationFragment<StrengthWorkoutSubtypeListViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.fragment_sub_type_list;

        /// <summary>
        /// These are the same IDs as in the cardio and video subtype lists.
        /// </summary>
        protected override int? ScrollingViewGroupId => Resource.Id.recyclerVideoTypeList;
    }
}
