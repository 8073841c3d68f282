/*
 * Shows toasts on the current top activity's UI thread, choosing length, position and layout by
 * ToastType. After a message is shown, the same text is held back until a reset clears it, two
 * seconds after the most recent accepted message. IsAllowedToBeShown stores the last text, and a
 * task that is not awaited clears it. No-internet toasts also need a flag that
 * AllowShowNoInternetToast sets and each no-internet request clears, so at most one appears per
 * allowance.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using Android.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Mobile.Util;
using System.Diagnostics;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public class ToastHelper : IToastHelper
    {
        /// <summary>
        /// Starts false, so no-internet toasts are dropped until AllowShowNoInternetToast(true) is
        /// called.
        /// </summary>
        private bool _isAllowedShowNoInternetToast;
        private string _lastShown;

        public void ShowMessage(string message, ToastType type = ToastType.Default)
        {
            switch (type)
            {
                case ToastType.NoInternet:
                    // The flag is cleared after Show returns, even when Show dropped the message
                    // as a duplicate.
                    if (_isAllowedShowNoInternetToast)
                    {
                        Show(message, ToastLength.Short);
                        _isAllowedShowNoInternetToast = false;
                    }
                    break;
                case ToastType.Custom:
                    ShowCustom(message);
                    break;
                // TextToSpeech and NoInternet toasts use the short length; Default and any other
                // type use the long one.
                case ToastType.TextToSpeech:
                    Show(message, ToastLength.Short);
                    break;
                default:
                    Show(message, ToastLength.Long);
                    break;
            }
        }

        private void Show(string message, ToastLength length)
        {
            if (!IsAllowedToBeShown(message))
            {
                return;
            }
            // With no top activity nothing is shown, but _lastShown was already set, so the same
            // text is still held back until the reset.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // The toast is built and shown on the UI thread, and any exception there is logged and
            // not rethrown.
            activity?.RunOnUiThread(() =>
            {
                try
                {
                    var toast = Toast.MakeText(activity, message, length);
                    toast.SetGravity(GravityFlags.Center, 0, 0);
                    toast.Show();
                }
                catch (Exception ex)
                {
                    Logger.Error($"ToastHelper Show: {ex.Message}");
                }
            });
        }

        private bool IsAllowedToBeShown(string message)
        {
            // Only the last accepted text is remembered, so alternating messages A, B, A all show.
            if(_lastShown == message)
            {
                return false;
            }
            _lastShown = message;
            // Each accepted message starts its own two-second reset, and an older reset can clear
            // a newer message early. Example: A at 0 s and B at 1.5 s; A's reset clears B at 2 s,
            // so B can show again then.
            TaskHelper.RunNotAwaited(ResetAfterTimeout());
            return true;
        }

        private async Task ResetAfterTimeout()
        {
            await Task.Delay(2000);
            _lastShown = null;
        }

        private void ShowCustom(string message)
        {
            if (!IsAllowedToBeShown(message))
            {
                return;
            }
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;          
            activity?.RunOnUiThread(() =>
            {
                try
                {
                    var toast = Toast.MakeText(activity, message, ToastLength.Long);
                    // Bottom-centred, raised 32 dp from the bottom, with an inflated layout in
                    // place of the default toast view.
                    toast.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal, 0, (int)DimensionHelper.DpToPixels(32f));
                    var toastView = activity.LayoutInflater.Inflate(Resource.Layout.toast_layout, null);

                    var text = toastView.FindViewById<CYRINO.Health.Droid.CustomUI.Controls.TextView.TextViewX>(Resource.Id.toastText);
                    text.Text = message;
                    // textStyle builds a new XStyle each time it is read.
                    text.Style = textStyle;

                    toast.View = toastView;
                    toast.Show();
                }
                catch (Exception ex)
                {
                    Logger.Error($"ToastHelper Show: {ex.Message}");
                }
            });
        }

        public void AllowShowNoInternetToast(bool isAllowed)
        {
            _isAllowedShowNoInternetToast = isAllowed;
        }

        /// <summary>
        /// Shows a short centred toast through the same duplicate check as ShowMessage.
        /// </summary>
        public void ShowToast(string message, bool show)
        {
            Show(message, ToastLength.Short);
        }

        /// <summary>
        /// Expression-bodied property: every read returns a new XStyle with regular font,
        /// transparent background, white 17-size text and letter spacing -0.41.
        /// </summary>
        private XStyle textStyle => new XStyle
        {
            Font = FontType.Regular,
            Background = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.White,
            Size = 17f,
            LetterSpacing = -0.41f
        };
    }
}
