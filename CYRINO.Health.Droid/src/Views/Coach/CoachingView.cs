/*
 * Fragment for CoachingViewModel, placed into the root navigation's content frame with
 * slide-in-bottom and slide-out-top animations. Apart from naming view_coaching as its layout, it
 * takes all behaviour from the back-navigation base fragment.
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

using MvvmCross.Platform.WeakSubscription;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Coach
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.frame_content, true, Resource.Animation.slide_in_bottom, Resource.Animation.slide_out_top, Resource.Animation.slide_in_bottom, Resource.Animation.slide_out_top)]
    [Register("lt.app.health.droid.views.CoachingView")]
    [MvxViewFor(typeof(CoachingViewModel))]
    public class CoachingView : BaseBackNavigationFragment<CoachingViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.view_coaching;
    }
}
