/*
 * Portrait, transparent-themed activity for LoginHelpViewModel. It only sets its content to
 * activity_login_help after the base activity is created, leaving all other behaviour to its base
 * class and the layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;

namespace CYRINO.Health.Droid.Views.Login
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    public class LoginHelpView : BaseAlbevanActivity<LoginHelpViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_login_help);
        }
    }
}
