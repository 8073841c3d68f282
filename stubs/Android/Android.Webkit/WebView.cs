// Stands in for Android.Webkit: a web view that keeps its settings and history and tells its client that
// each page loaded (on the main loop); no page is fetched or drawn. "javascript:" URLs run nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        readonly List<string> history = new List<string>();
        int index = -1;
        WebViewClient client;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => index >= 0 ? history[index] : null;
        public void SetWebViewClient(WebViewClient client) => this.client = client;
        /// <summary>
        /// The chrome client is dropped here, so none of its callbacks ever run; Android calls it
        /// for progress, titles, dialogs and similar events.
        /// </summary>
        public void SetWebChromeClient(WebChromeClient client) { }

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
                return;
            history.RemoveRange(index + 1, history.Count - index - 1);
            history.Add(url);
            index++;
            Loaded(false);
        }

        void Loaded(bool reload)
        {
            var url = Url;
            Handler.Main.Post(() =>
            {
                client?.OnPageStarted(this, url, null);
                client?.DoUpdateVisitedHistory(this, url, reload);
                client?.OnPageFinished(this, url);
            });
        }

        public void Reload() => Loaded(true);
        public bool CanGoBack() => index > 0;
        public bool CanGoForward() => index < history.Count - 1;
        public void GoBack() { if (CanGoBack()) { index--; Loaded(false); } }
        public void GoForward() { if (CanGoForward()) { index++; Loaded(false); } }
        public void ClearHistory() { if (index >= 0) { history.RemoveRange(0, index); index = 0; } }
        /// <summary>
        /// Both do nothing here; Android clears the cache and resumes JavaScript timers.
        /// </summary>
        public void ClearCache(bool includeDiskFiles) { }
        public void ResumeTimers() { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public void SetSupportZoom(bool support) { }
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) => handler.Cancel();
    }

    public class WebChromeClient : Java.Lang.Object
    {
    }

    public class SslErrorHandler : Java.Lang.Object
    {
        public void Cancel() { }
    }

    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();
        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) { }
        /// <summary>
        /// No cookies are removed here and the callback runs at once with true; Android reports
        /// whether any cookies were removed.
        /// </summary>
        public void RemoveAllCookies(IValueCallback callback) => callback?.OnReceiveValue(true);
        public void Flush() { }
        public void RemoveAllCookie() { }
        public void RemoveSessionCookie() { }
    }

    public abstract class WebSyncManager : Java.Lang.Object
    {
        public void StartSync() { }
        public void StopSync() { }
        public void Sync() { }
    }

    public sealed class CookieSyncManager : WebSyncManager
    {
        public static CookieSyncManager CreateInstance(Context context) => new CookieSyncManager();
    }

    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
    }
}
