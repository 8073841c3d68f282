/*
 * Dialog for picking a duration with three number pickers: hours (max 23), minutes (max 59) and
 * seconds (max 59). The starting period is split into those fields when the dialog is built, and
 * OK builds a new TimeSpan from them for the listener. Cancel sends nothing. The listener is
 * released when the fragment's Dismiss method is called.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.Views.Main.Dialogs
{

    public class DurationPickerDialogFragment : AppCompatDialogFragment
    {
        public interface IOnDurationChange
        {
            void OnDurationSet(TimeSpan duration);
        }

        private IOnDurationChange _listener;
        private readonly TimeSpan _period;

        public DurationPickerDialogFragment(IOnDurationChange listener, TimeSpan period)
        {
            _listener = listener;
            _period = period;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogTheme_Container);
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var inflater = LayoutInflater.FromContext(Activity);
            var view = inflater.Inflate(Resource.Layout.dialog_numberpicker_duration, null);

            var hoursPicker = view.FindViewById<NumberPickerX>(Resource.Id.hours_picker);
            hoursPicker.SetLineColor(AppRes.ColorGuide.Green.ToAndroidColor());
            hoursPicker.MaxValue = 23;
            // Only the Hours, Minutes and Seconds components are shown, so days and milliseconds
            // are not. A period of 1 day 2 hours opens at 2 hours.
            hoursPicker.Value = _period.Hours;

            var minutesPicker = view.FindViewById<NumberPickerX>(Resource.Id.minutes_picker);
            minutesPicker.SetLineColor(AppRes.ColorGuide.Green.ToAndroidColor());
            minutesPicker.MaxValue = 59;
            minutesPicker.Value = _period.Minutes;

            var secondsPicker = view.FindViewById<NumberPickerX>(Resource.Id.secs_picker);
            secondsPicker.SetLineColor(AppRes.ColorGuide.Green.ToAndroidColor());
            secondsPicker.MaxValue = 59;
            secondsPicker.Value = _period.Seconds;

            var dialogBuilder = new Android.Support.V7.App.AlertDialog.Builder(Activity, Theme);
            dialogBuilder.SetView(view);
            dialogBuilder.SetTitle("Duration");
            dialogBuilder.SetNegativeButton("CANCEL", (sender, args) =>
            {
                // No callback
            });
            dialogBuilder.SetPositiveButton("OK", (sender, args) =>
            {
                view.RequestFocus();

                // Days are always zero, so the result is below 24 hours. For example, 1, 30 and 15
                // give 01:30:15.
                var duration = new TimeSpan(0, hoursPicker.Value, minutesPicker.Value, secondsPicker.Value);
                _listener?.OnDurationSet(duration);
            });
            return dialogBuilder.Create();
        }

        public override void Dismiss()
        {
            base.Dismiss();
            // After this, an OK press no longer reaches the listener.
            _listener = null;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // Cancel also dismisses the dialog explicitly.
            dialog.Dismiss();
        }
    }
}
