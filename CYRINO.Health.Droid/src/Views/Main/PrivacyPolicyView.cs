/*
 * Portrait activity with the web view theme that shows the privacy policy. BaseWebPageView
 * supplies its behavior, and MvxViewFor ties it to PrivacyPolicyViewModel.
 */
using Android.App;
using Android.Content.PM;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Views.Main.Web;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Main
{
    [Activity(Theme = "@style/Theme.CybeTix.WebView", ScreenOrientation = ScreenOrientation.Portrait)]
    [MvxViewFor(typeof(PrivacyPolicyViewModel))]
    public class PrivacyPolicyView : BaseWebPageView<PrivacyPolicyViewModel>
    {
    }
}
