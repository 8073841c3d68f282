/*
 * Portrait activity that shows a WebAppViewModel's page, with all web view behavior coming from
 * BaseWebPageView.
 */
using Android.App;
using Android.Content.PM;

using MvvmCross.Core.ViewModels;

using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Main.Web
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.WebView")]
    [MvxViewFor(typeof(WebAppViewModel))]

    public class SimpleWebPage : BaseWebPageView<WebAppViewModel>
    {
    }
}
