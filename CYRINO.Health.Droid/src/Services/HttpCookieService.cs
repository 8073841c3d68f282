/*
 * Clears the cookies held by the Android WebView cookie manager; loading and saving have no effect
 * here.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using CYRINO.Health.Core;

namespace CYRINO.Health.Droid.Services
{
    public class HttpCookieService : IHttpCookieService
    {
        public HttpCookieService()
        {
        }

        public void LoadHttpCookies()
        {
        }

        public void SaveHttpCookies()
        {
        }

        public void ClearHttpCookies()
        {
            // From API 22 the manager clears cookies directly, and Flush writes the cleared state
            // to storage.
            if ((int)Build.VERSION.SdkInt >= 22)
            {
                CookieManager.Instance.RemoveAllCookies(null);
                CookieManager.Instance.Flush();
            }
            else
            {
                // ReSharper disable once DEL_RULE_ALLOW_ASSIGN
                WebSyncManager cookieSyncManager = CookieSyncManager.CreateInstance(Application.Context);
                cookieSyncManager.StartSync();
                CookieManager cookieManager = CookieManager.Instance;
                cookieManager.RemoveAllCookie();
                cookieManager.RemoveSessionCookie();
                cookieSyncManager.StopSync();
                cookieSyncManager.Sync();
            }
        }
    }
}
