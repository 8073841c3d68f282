/*
 * Login activity that shows activity_login and changes the back button. While a login request runs
 * (NowLogin), back cancels the request tokens, sets a waiting message, shows a toast and stays on
 * the screen. Otherwise it resets the navigation stack and finishes this activity together with
 * those below it in the task.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.Views.Main;
using MvvmCross.Core.ViewModels;
using System;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Logger = CYRINO.Mobile.Util.Logger;

namespace CYRINO.Health.Droid.Views.Login
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    [MvxViewFor(typeof(LoginViewModel))]
    public class LoginView : BaseAlbevanActivity<LoginViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_login);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Clears the focused view when the activity is no longer visible.
            CurrentFocus?.ClearFocus();
        }

        public override void OnBackPressed()
        {
            if (ViewModel.NowLogin)
            {
                ViewModel.DescriptionMessage = "Request is cancelling now. Please wait";
                try
                {
                    // Cancelling can throw once the request has finished. That case is only logged
                    // at debug level, and the toast still shows.
                    ViewModel.TokensController.CancelAllCTokens();
                }
                catch (Exception)
                {
                    Logger.Debug($"{ViewModel.GetType().Name}: operation has been already completed. No need for cancel",
                        LogLevel.Debug);
                }

                Toast.MakeText(this, "Canceled", ToastLength.Short).Show();
                return;
            }

            // The stack is reset before FinishAffinity closes this activity and the ones beneath
            // it in the same task.
            ViewModel.NavigationService.ResetStack(null);
            FinishAffinity();
        }
    }
}
