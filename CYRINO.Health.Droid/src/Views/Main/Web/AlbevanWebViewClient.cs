/*
 * WebView client that shows a progress view until a page finishes and injects a script once. It
 * raises events on page completion and on each history change. Because of the injection flag, only
 * the first finished page gets the script.
 */
using System;

using Android.Net.Http;
using Android.Runtime;
using Android.Views;
using Android.Webkit;

using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    public class AlbevanWebViewClient : WebViewClient
    {
        #region Fields

        private readonly View _progress;

        private readonly string _injectingScript;

        private bool _injectCompleted;

        #endregion

        #region Events

        public event EventHandler PageLoadCompleted;

        public event EventHandler VisitedHistoryUpdated;

        #endregion

        /// <summary>
        /// Constructor used by the runtime when wrapping an existing Java-side instance.
        /// </summary>
        protected AlbevanWebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public AlbevanWebViewClient(View progress, string injectingScript)
        {
            // A null progress view is allowed; the progress steps are then skipped.
            if (progress != null)
            {
                progress.Visibility = ViewStates.Visible;
                _progress = progress;
            }

            _injectingScript = injectingScript;
        }

        #region Overridings

        public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
            base.DoUpdateVisitedHistory(view, url, isReload);

            VisitedHistoryUpdated.Raise(this);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            if (_progress != null)
            {
                _progress.Visibility = ViewStates.Gone;
            }

            view.Visibility = ViewStates.Visible;

            // The script string is passed to LoadUrl as is. The flag is set after the first
            // injection, so later pages and reloads are not injected again. An empty script skips
            // injection entirely.
            if (!_injectCompleted && !string.IsNullOrEmpty(_injectingScript))
            {
                view.LoadUrl(_injectingScript);

                _injectCompleted = true;
            }

            OnPageLoadCompleted(EventArgs.Empty);
        }

        protected virtual void OnPageLoadCompleted(EventArgs e)
        {
            PageLoadCompleted.Raise(this);
        }

        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
        {
            base.OnReceivedSslError(view, handler, error);
        }

        #endregion
    }
}
