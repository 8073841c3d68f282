/*
 * Portrait-only activity with a transparent theme that shows the licence agreement. It inflates
 * activity_licence_agreement after the base activity is created, and MvxViewFor ties it to
 * LicenceAgreementViewModel.
 */
using Android.App;
using Android.Content.PM;
using CYRINO.Health.Core.ViewModels.Settings;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Main
{
    [Activity(Theme = "@style/Theme.CybeTix.Transparent", ScreenOrientation = ScreenOrientation.Portrait)]
    [MvxViewFor(typeof(LicenceAgreementViewModel))]
    public class LicenceAgreementView : BaseAlbevanActivity<LicenceAgreementViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_licence_agreement);
        }
    }
}
