/*
 * Fragment for ScheduleCoachViewModel, placed into the root navigation's content frame with
 * slide-in-bottom and slide-out-top animations. It only supplies view_schedule_coach as its layout
 * and takes everything else from the back-navigation base fragment.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;

using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Coach
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.frame_content, true, Resource.Animation.slide_in_bottom, Resource.Animation.slide_out_top, Resource.Animation.slide_in_bottom, Resource.Animation.slide_out_top)]
    [Register("lt.app.health.droid.views.ScheduleCoachView")]
    public class ScheduleCoachView : BaseBackNavigationFragment<ScheduleCoachViewModel>
    {       
        protected override int FragmentLayoutId { get; } = Resource.Layout.view_schedule_coach;
    }
}
