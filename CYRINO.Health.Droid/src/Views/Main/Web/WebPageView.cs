/*
 * Portrait activity for WebPageViewModel pages, with back, forward and refresh in the menu and a
 * back arrow as home icon. Menu selection, menu preparation and back presses all go through the
 * base's WebPageChoreographer before falling back.
 */
using Android.App;
using Android.Views;
using Android.Webkit;

using MvvmCross.Core.ViewModels;

using CYRINO.Health.Core.ViewModels.Web;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.WebView")]
    [MvxViewFor(typeof(WebPageViewModel))]
    public class WebPageView : BaseWebPageView<WebPageViewModel>
    {
        #region Properties

        protected override int? MenuId => Resource.Menu.webview_menu;

        public override int? HomeIcon => Resource.Drawable.ic_arrow_back;

        #endregion

        #region Methods

        #region Choreographer tadapters

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (WebPageChoreographer.OnOptionsItemSelected(item))
            {
                return true;
            }

            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Calls the base directly, skipping this class's override, so the home arrow does
                // not step the web history.
                base.OnBackPressed();
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }

            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            WebPageChoreographer.OnPrepareOptionsMenu(menu);

            return base.OnPrepareOptionsMenu(menu);
        }

        public override void OnBackPressed()
        {
            var manager = WebPageChoreographer.WebPageManager;

            // The hardware back first steps through the web history; only when none is left does
            // the activity handle it as usual.
            if (!manager.CanGoBack)
            {
                base.OnBackPressed();
                return;
            }

            manager.GoBack();
        }
        #endregion

        #endregion
    }
}
