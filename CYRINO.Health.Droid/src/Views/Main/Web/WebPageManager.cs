/*
 * Owns one WebView for a page. Init configures zoom, JavaScript and cookies, attaches the client
 * and loads the URL, and the navigation members wrap the WebView's history. Every navigation
 * member throws InvalidOperationException once Dispose has cleared the WebView. Setup failures
 * after the null check are caught and reported rather than thrown, so a manager can exist with
 * only part of its state set.
 */
using System;

using Android.Webkit;

using MvvmCross.Platform.Exceptions;

using CYRINO.Health.Core;
using CYRINO.Health.Core.Extensions;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    public class WebPageManager : IDisposable
    {
        #region Fields

        private static readonly string NullWebViewMessage = $"Unable to find {nameof(WebView)}.";

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the given client as is.
        /// </summary>
        public WebPageManager(WebView webView, String url, AlbevanWebViewClient client)
        {
            Init(webView, url, client);
        }

        /// <summary>
        /// Builds the client from the progress view and script, so the client shows progress and
        /// injects the script.
        /// </summary>
        public WebPageManager(WebView webView, Android.Views.View progress, string url, string injectingScript)
        {
            var client = new AlbevanWebViewClient(progress, injectingScript);

            Init(webView, url, client);
        }

        #endregion

        #region Proprties

        protected WebView WebView { get; private set; }

        public AlbevanWebViewClient WebViewClient { get; private set; }

        #endregion

        #region Methods
        public void GoBack()
        {
            if (WebView == null)
            {
                throw new InvalidOperationException(NullWebViewMessage);
            }

            // With no history the call does nothing rather than throw.
            if (WebView.CanGoBack())
            {
                WebView.GoBack();
            }
        }

        public void GoForward()
        {
            if (WebView == null)
            {
                throw new InvalidOperationException(NullWebViewMessage);
            }

            if (WebView.CanGoForward())
            {
                WebView.GoForward();
            }
        }

        public void Refresh()
        {
            if (WebView == null)
            {
                throw new InvalidOperationException(NullWebViewMessage);
            }

            WebView.Reload();
        }

        public bool CanGoBack
        {
            get
            {
                var webView = WebView ?? throw new InvalidOperationException(NullWebViewMessage);

                return webView.CanGoBack();
            }
        }

        public bool CanGoForward
        {
            get
            {
                var webView = WebView ?? throw new InvalidOperationException(NullWebViewMessage);

                return webView.CanGoForward();
            }
        }

        #endregion

        #region Helpers

        private void Init(WebView webView, string url, AlbevanWebViewClient webViewClient)
        {
            // Thrown before the try block, so a null web view reaches the caller instead of being
            // reported.
            if (webView == null)
            {
                throw new NullReferenceException(NullWebViewMessage);
            }

            try
            {
                WebView = webView;
                // Pinch zoom is enabled while the on-screen zoom buttons stay hidden.
                WebView.Settings.SetSupportZoom(true);
                WebView.Settings.BuiltInZoomControls = true;
                WebView.Settings.DisplayZoomControls = false;

                // WebView timers are paused and resumed for all web views in the process, so this
                // also resumes timers paused elsewhere.
                WebView.ResumeTimers();
                WebView.Settings.JavaScriptEnabled = true;

                // From API 21, third-party cookies are allowed for this view; older versions
                // instead load the page zoomed out to fit its width.
                if ((int) Android.OS.Build.VERSION.SdkInt >= 21)
                {
                    CookieManager.Instance.SetAcceptThirdPartyCookies(WebView, true);
                }
                else
                {
                    // Zoom out
                    WebView.Settings.LoadWithOverviewMode = true;
                    WebView.Settings.UseWideViewPort = true;
                }

                WebViewClient = webViewClient;

                WebView.SetWebViewClient(WebViewClient);
                WebView.SetWebChromeClient(new WebChromeClient());
                WebView.LoadUrl(url);
            }
            catch (Exception ex)
            {
                // A failure shows its message as a long toast, then is logged and tracked under
                // the same error text.
                Android.Widget.Toast.MakeText(Android.App.Application.Context, ex.Message, Android.Widget.ToastLength.Long).Show();

                Logger.Error($"{ErrorWhenOpenExternalWebApp}: {ex.TraceMessage()}");

                ex.TrackException(false, ErrorWhenOpenExternalWebApp);
            }
        }
        #endregion

        #region IDisposable Support

        private const string ErrorWhenOpenExternalWebApp = "Error when open External web app";

        public void Dispose()
        {
            try
            {
                // Order of teardown: the client first, then history, cache including disk files,
                // and a blank page to stop the current content. The client hooks are cleared
                // before the reference is dropped.
                WebViewClient.Dispose();
                WebViewClient = null;
                WebView.ClearHistory();
                WebView.ClearCache(true);
                WebView.LoadUrl("about:blank");
                WebView.SetWebViewClient(null);
                WebView.SetWebChromeClient(null);
                WebView = null;
            }
            catch (Exception ex)
            {
                // Errors here are only logged; a second Dispose fails on the cleared client and
                // lands here too.
                Logger.Error(ex.TraceMessage());
            }
        }

        #endregion
    }
}
