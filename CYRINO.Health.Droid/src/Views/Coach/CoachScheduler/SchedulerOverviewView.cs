/*
 * Fragment for the scheduler overview, placed into the root navigation's content frame with slide
 * animations. After the base fragment inflates view_scheduler_overview, it gives the view pager a
 * SchedulerAdapter built from the fragment's binding context. It also installs a page transformer
 * for the depth-style page change. Each pager page then builds its own scheduler list.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;

using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter;
using CYRINO.Health.Droid.Views.Main.Abstractions;

using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Coach.CoachScheduler
{
    /// <summary>
    /// Places this fragment into frame_content for the root navigation view model, with the
    /// slide-in-bottom and slide-out-top animations listed.
    /// </summary>
    [MvxFragmentX(
        typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel),
        Resource.Id.frame_content,
        true,
        Resource.Animation.slide_in_bottom,
        Resource.Animation.slide_out_top,
        Resource.Animation.slide_in_bottom,
        Resource.Animation.slide_out_top)]
    [Register("lt.app.health.droid.views.SchedulerOverviewView")]
    public class SchedulerOverviewView : BaseBackNavigationFragment<ScheduleOverviewViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.view_scheduler_overview;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = base.OnCreateView(inflater, container, savedInstanceState);
            var viewPager =  root.FindViewById<CustomUI.Controls.BindableViewPager>(Resource.Id.view_pager);
            // The cast gives the adapter the Android binding context its constructor needs, so
            // pages bind against this fragment's view model.
            viewPager.Adapter = new SchedulerAdapter(this.Activity, (IMvxAndroidBindingContext)this.BindingContext);
            // Passing true makes the pager draw pages from last to first, so the current page is
            // drawn over the following one that the transformer pulls in behind it.
            viewPager.SetPageTransformer(true, new ViewPagerTransormers.ViewPagerChangePageTransformer());

            return root;
        }
    }
}
