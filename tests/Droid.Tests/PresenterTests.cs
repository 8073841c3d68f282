/*
 * Checks that CustomMvxAndroidFragmentPresenter, read as an INavigationStackProvider, reports the
 * view models on screen. It reports nothing with no activity, the page's view model for a plain
 * activity, and the back stack fragments' view models, newest first, for the root navigation
 * activity. The activity on top comes from an MvxAndroidLifetimeMonitor in the container, which
 * the test moves by calling OnActivityResumed.
 */
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Web;
using CYRINO.Health.Droid.Views.RootNavigation;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Xunit;

namespace Droid.Tests
{
    /// <summary>
    /// The presenter as the navigation stack the app's navigation reads.
    /// </summary>
    public class PresenterTests
    {
        private readonly MvxAndroidLifetimeMonitor _top = new MvxAndroidLifetimeMonitor();
        private readonly CustomMvxAndroidFragmentPresenter _presenter;

        public PresenterTests()
        {
            // The same monitor is registered under its own type and as
            // IMvxAndroidCurrentTopActivity, so both lookups return the instance the test drives.
            Mvx.RegisterSingleton(_top);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(_top);
            _presenter = new CustomMvxAndroidFragmentPresenter(new[] { typeof(Setup).Assembly });
        }

        [Fact]
        public async Task NavigationStackFollowsTheScreenOnTop()
        {
            INavigationStackProvider provider = _presenter;
            Assert.Empty(await provider.GetCurrentPhysicalNavigationStackAsync());

            var page = new WebAppViewModel();
            _top.OnActivityResumed(new SimpleWebPage { ViewModel = page });
            Assert.Same(page, Assert.Single(await provider.GetCurrentPhysicalNavigationStackAsync()));

            var root = new RootNavigationView();
            var first = new WebAppViewModel();
            var second = new WebAppViewModel();
            foreach (var (viewModel, tag) in new[] { (first, "first"), (second, "second") })
            {
                // Each fragment is added under its tag and pushed on the back stack.
                // ExecutePendingTransactions applies the otherwise deferred commit before the next
                // one and before the stack is read.
                root.SupportFragmentManager.BeginTransaction()
                    .Add(new MvxFragment { ViewModel = viewModel }, tag)
                    .AddToBackStack(tag)
                    .Commit();
                root.SupportFragmentManager.ExecutePendingTransactions();
            }
            _top.OnActivityResumed(root);

            var stack = await provider.GetCurrentPhysicalNavigationStackAsync();
            // First was added before second, yet second is reported first, because the newest back
            // stack entry leads.
            Assert.Equal(new object[] { second, first }, stack.ToArray());
        }
    }
}
