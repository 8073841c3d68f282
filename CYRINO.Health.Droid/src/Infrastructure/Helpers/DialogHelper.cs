/*
 * Shows a long-duration snackbar on the current top activity, built from a custom layout with a
 * white message and a green action button. The snackbar's own text view is hidden, and the
 * inflated layout is added inside the snackbar layout. A button click runs the caller's action and
 * then dismisses the snackbar. Exceptions thrown while building the snackbar are logged and not
 * rethrown.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Debugger = System.Diagnostics.Debugger;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public class DialogHelper : IDialogHelper
    {
        public void ShowSnackBarDialog(string message, string buttonName, System.Action action)
        {
            try
            {
                var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                // Empty text, because the built-in text view is hidden and replaced by the custom
                // view below.
                var snackbar = Snackbar.Make(activity.Window.DecorView, "", BaseTransientBottomBar.LengthLong);
                var snackbarLayout = (Snackbar.SnackbarLayout) snackbar.View;
                // Invisible rather than Gone, so the hidden built-in text still takes its layout
                // space.
                snackbarLayout.FindViewById<TextView>(Resource.Id.snackbar_text).Visibility = ViewStates.Invisible;
                var customSnackView = LayoutInflater.FromContext(activity).Inflate(Resource.Layout.snack_bar_dialog, null);

                // The custom layout reuses the snackbar_text id. Searching customSnackView finds
                // the custom text view, not the built-in one.
                var messageText = customSnackView.FindViewById<CYRINO.Health.Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.snackbar_text);
                messageText.SetTextColor(Color.White);
                messageText.Text = message;

                var yesButton = customSnackView.FindViewById<Button>(Resource.Id.snackbar_button);
                yesButton.Text = buttonName;
                yesButton.SetTextColor(AppRes.ColorGuide.Green.ToAndroidColor());
                // The action runs before Dismiss, so an exception from the action skips the
                // dismiss. This click code runs later, outside the surrounding try block.
                yesButton.Click += new WeakEventHandler(delegate
                {
                    action.Invoke();
                    snackbar.Dismiss();
                }).Handler;

                snackbarLayout.AddView(customSnackView);
                snackbar.Show();
            }
            catch (Exception ex)
            {
                var trace = ex.TraceMessage("none");
                Mobile.Util.Logger.Error(trace);
            }
        }
    }
}
