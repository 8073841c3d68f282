/*
 * Connects a WebPageManager to the host's options menu and lifecycle. OnStart subscribes to the
 * client's history event so each navigation invalidates the menu. OnPrepareOptionsMenu then
 * enables or dims back and forward from the manager's current history, and OnOptionsItemSelected
 * maps the three menu ids onto navigation. OnStop undoes the subscription, and OnDestroy disposes
 * the manager, after which members that use it throw.
 */
using Android.App;
using Android.Views;

using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    public class WebPageChoreographer
    {
        #region Fields

        /// <summary>
        /// Icon alpha on the 0–255 scale: enabled items are drawn fully opaque and disabled ones at
        /// 130.
        /// </summary>
        private const int FullAlpha = 255;

        private const int HalfAlpha = 130;

        #endregion

        public WebPageChoreographer(WebPageManager pageManager)
        {
            WebPageManager = pageManager;
        }

        public WebPageManager WebPageManager { get; private set; }

        #region Methods

        public void OnStart()
        {
            // Subscribed on each start and removed on each stop; unpaired calls would add the
            // handler twice.
            WebPageManager.WebViewClient.VisitedHistoryUpdated += WebViewClientOnPageLoadCompleted;
        }

        public void OnStop()
        {
            CurrentTopActivity.CurrentFocus.HideKeyboard();
            WebPageManager.WebViewClient.VisitedHistoryUpdated -= WebViewClientOnPageLoadCompleted;
        }

        private void WebViewClientOnPageLoadCompleted(object sender, System.EventArgs e)
        {
            // Invalidating makes the platform call OnPrepareOptionsMenu again, which refreshes the
            // back and forward states.
            CurrentTopActivity.InvalidateOptionsMenu();
        }

        public void OnPrepareOptionsMenu(IMenu menu)
        {
            var backMenuItem = menu.FindItem(Resource.Id.action_back);
            backMenuItem?.SetEnabled(WebPageManager.CanGoBack);
            backMenuItem?.Icon?.SetAlpha(WebPageManager.CanGoBack ? FullAlpha : HalfAlpha);

            var forwardMenuItem = menu.FindItem(Resource.Id.action_forward);
            forwardMenuItem?.SetEnabled(WebPageManager.CanGoForward);
            forwardMenuItem?.Icon?.SetAlpha(WebPageManager.CanGoForward ? FullAlpha : HalfAlpha);
        }

        public bool OnOptionsItemSelected(IMenuItem menuItem)
        {
            var isWebAction = false;

            switch (menuItem.ItemId)
            {
                case Resource.Id.action_back:
                    WebPageManager.GoBack();
                    isWebAction = true;
                    break;
                case Resource.Id.action_forward:
                    WebPageManager.GoForward();
                    isWebAction = true;
                    break;
                case Resource.Id.action_refresh:
                    WebPageManager.Refresh();
                    isWebAction = true;
                    break;
            }

            // True only for the three web actions, so callers can fall back to their own handling.
            return isWebAction;
        }

        public void OnDestroy()
        {
            WebPageManager.Dispose();
            WebPageManager = null;
        }

        #endregion

        #region Acessors

        /// <summary>
        /// Resolved once when the choreographer is built, so it refers to the activity that was on
        /// top at that moment.
        /// </summary>
        private Activity CurrentTopActivity { get; } = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        #endregion
    }
}
