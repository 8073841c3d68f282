/*
 * Fragment base that shows the ViewModel's Url in a WebView with back, forward and refresh menu
 * actions. OnViewCreated builds a WebPageManager and a WebPageChoreographer from the layout's
 * web_view and progress views. Start and stop subscribe and unsubscribe the menu refresh.
 * OnDestroy disposes the manager and clears the choreographer, so no lifecycle method that uses it
 * may run after that.
 */
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;

using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Web;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    public abstract class BaseWebPageFragmentView<TViewModel> : BaseHealthFragment<TViewModel>
        where TViewModel : class, IBaseViewModel, IWebViewModel
    {
        protected WebPageChoreographer WebPageChoreographer { get; private set; }

        protected override int? MenuId => Resource.Menu.webview_menu;

        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_webview;

        public override void OnCreate(Bundle savedBundle)
        {
            base.OnCreate(savedBundle);

            // Without this the fragment's menu callbacks are not invoked and the web actions never
            // appear.
            HasOptionsMenu = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var webView = view.FindViewById<WebView>(Resource.Id.web_view);
            var progress = view.FindViewById(Resource.Id.progress);

            var manager = new WebPageManager(webView, progress, ViewModel.Url, ViewModel.InjectedInWebViewScript);
            WebPageChoreographer = new WebPageChoreographer(manager);
        }

        public override void OnStart()
        {
            base.OnStart();

            WebPageChoreographer.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();

            WebPageChoreographer.OnStop();
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // The back and forward items are enabled or dimmed from the current history before the
            // base prepares the menu.
            WebPageChoreographer.OnPrepareOptionsMenu(menu);

            base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Back first steps through the web history; only a page with nothing to go back to lets
        /// the base handle it.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            var manager = WebPageChoreographer.WebPageManager;

            if (!manager.CanGoBack)
            {
                return base.OnBackPressed();
            }

            manager.GoBack();
            return Task.FromResult(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem menuItem)
        {
            // Short-circuits: back, forward and refresh are handled by the choreographer, and
            // other items reach the base.
            return WebPageChoreographer.OnOptionsItemSelected(menuItem)
                || base.OnOptionsItemSelected(menuItem);
        }

        public override void OnDestroy()
        {
            WebPageChoreographer.OnDestroy();
            WebPageChoreographer = null;

            base.OnDestroy();
        }
    }
}
