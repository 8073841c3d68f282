/*
 * Portrait, transparent-themed activity for the legal consent view model. When it is launched with
 * a true "Exit" extra it finishes itself, and it hides the action bar's home and up buttons.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.App;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Droid.Views.Main;

using Android.OS;

namespace CYRINO.Health.Droid.Views
{
    [Activity(NoHistory = false, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    [MvxViewForAttribute(typeof (AcquireLegalConsentViewModel))]
    public class AcquireLegalConsentView : BaseAlbevanActivity<AcquireLegalConsentViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Finish only marks the activity to close and does not return from OnCreate, so the
            // base setup and layout below still run.
            if (Intent.GetBooleanExtra("Exit", false))
            {
                Finish();
            }

            base.OnCreate(bundle);

            // The layout is set after base.OnCreate so the base activity has prepared before
            // inflation.
            SetContentView(Resource.Layout.activity_acquirelegalconsent);

            SupportActionBar?.SetDisplayHomeAsUpEnabled(false);
            SupportActionBar?.SetDisplayShowHomeEnabled(false);
        }
    }
}
