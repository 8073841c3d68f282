/*
 * Shows DailyTaskRunSelectCardioViewModel as a back-navigation fragment inside the root content
 * frame. It fades on enter and exit. It only supplies its layout id to the base fragment.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;

namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
       Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    [Android.Runtime.Register("lt.program.droid.views.DailyTaskRunSelectCardioView")]
    public class DailyTaskRunSelectCardioView : BaseBackNavigationFragment<DailyTaskRunSelectCardioViewModel>
    {
        /// <summary>
        /// The base fragment inflates this layout, and its bindings carry the screen's behaviour.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.fragment_daily_task_run_select_cardio;
    }
}
