/*
 * Activity base that hosts a WebView for the ViewModel's Url, the activity counterpart of the
 * fragment web view. OnCreate sets the layout and hands the web view and progress views to
 * OnWebPageSetup, which must assign WebPageChoreographer. Start, stop and destroy then forward to
 * it.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;

using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Web;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    public abstract class BaseWebPageView<T> : BaseAlbevanActivity<T> where T : IBaseViewModel, IWebViewModel
    {
        private WebPageChoreographer _webPageChoreographer;

        protected WebPageChoreographer WebPageChoreographer
        {
            // Throws instead of returning null, so a missing setup or use after OnDestroy fails
            // with a clear message.
            get =>
                _webPageChoreographer ?? throw new System.InvalidOperationException($"{nameof(WebPageChoreographer)} have to be set.");

            set => _webPageChoreographer = value;
        }

        /// <summary>
        /// Layout and view ids are virtual so subclasses can use another layout with different ids.
        /// </summary>
        protected virtual int LayoutId { get; } = Resource.Layout.v21_activity_web_page;

        protected virtual int WebViewId { get; } = Resource.Id.web_view;

        protected virtual int ProgressId { get; } = Resource.Id.progress;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(LayoutId);

            var webView = FindViewById<WebView>(WebViewId);
            var progress = FindViewById(ProgressId);
            OnWebPageSetup(webView, progress);
        }

        /// <summary>
        /// Overrides that replace this must still set WebPageChoreographer, or OnStart throws.
        /// </summary>
        protected virtual void OnWebPageSetup(WebView webView, View progress)
        {
            var manager = new WebPageManager(webView, progress, ViewModel.Url, ViewModel.InjectedInWebViewScript);
            WebPageChoreographer = new WebPageChoreographer(manager);
        }

        protected override void OnStart()
        {
            base.OnStart();

            WebPageChoreographer.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();

            WebPageChoreographer.OnStop();
        }

        protected override void OnDestroy()
        {
            WebPageChoreographer.OnDestroy();
            WebPageChoreographer = null;

            base.OnDestroy();
        }
    }
}
