/*
 * Web page fragment shown in the root navigation container with a back arrow in place of the
 * drawer. The home item asks the activity to go back; the remaining items go to the base, which
 * handles the web actions.
 */
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Webkit;

using MvvmCross.Core.ViewModels;

using CYRINO.Health.Core.ViewModels.Web;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Extensions;
using Android.App;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.v2_container, true)]
    [Register("lt.app.health.droid.views.main.web.WebPageFragmentView")]
    [MvxViewFor(typeof(WebPageFragmentViewModel))]
    public class WebPageFragmentView : BaseWebPageFragmentView<WebPageFragmentViewModel>
    {
        protected override int? HomeIconId { get; set; } = Resource.Drawable.ic_arrow_back;

        protected override void OnDrawerSet(INavigationActivity activity)
        {
            activity.SetDrawerEnabled(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem menuItem)
        {
            // Checked before the base, so the home item never reaches the choreographer.
            if (menuItem.ItemId == Android.Resource.Id.Home)
            {
                Activity.OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(menuItem);
        }
    }
}
