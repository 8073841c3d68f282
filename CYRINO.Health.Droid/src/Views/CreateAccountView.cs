/*
 * Portrait, transparent-themed activity for account creation. It lets the base activity set up
 * first and then inflates the new account layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Droid.Views.Main;

namespace CYRINO.Health.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    public class CreateAccountView : BaseAlbevanActivity<CreateAccountViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_new_account);
        }
    }
}
