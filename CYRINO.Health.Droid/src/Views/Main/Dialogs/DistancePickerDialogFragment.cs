/*
 * Dialog for picking a distance with one decimal, using two number pickers: one for the whole part
 * (max 9999) and one for tenths (max 9). The starting value is split into those parts when the
 * dialog is built. OK joins them back into a float for the listener given to the constructor, and
 * Cancel sends nothing. The listener is dropped when the dialog is dismissed, so no callback
 * arrives after it closes.
 */
using System;
using System.Globalization;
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
    public class DistancePickerDialogFragment : AppCompatDialogFragment
    {
        public interface IOnDistanceChange
        {
            void OnDistanceSet(float distance);
        }

        private IOnDistanceChange _listener;
        private readonly float _distance;

        public DistancePickerDialogFragment(IOnDistanceChange listener, float distance)
        {
            _listener = listener;
            _distance = distance;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.DialogTheme_Container);
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var inflater = LayoutInflater.FromContext(Activity);

            var view = inflater.Inflate(Resource.Layout.dialog_numberpicker_distance, null);

            var integerCount = (int)Math.Truncate(_distance);
            // The fraction is rounded to one place and scaled to tenths: 12.5 gives 12 and 5.
            var fraction = (int)(Math.Round(_distance - Math.Truncate(_distance), 1) * 10);

            var integerPicker = view.FindViewById<NumberPickerX>(Resource.Id.integer_picker);
            integerPicker.SetLineColor(AppRes.ColorGuide.Green.ToAndroidColor());
            // Whole-part values above 9999 cannot be picked.
            integerPicker.MaxValue = 9999;
            integerPicker.Value = integerCount;

            var fractionalPicker = view.FindViewById<NumberPickerX>(Resource.Id.frac_picker);
            fractionalPicker.SetLineColor(AppRes.ColorGuide.Green.ToAndroidColor());
            fractionalPicker.MaxValue = 9;
            fractionalPicker.Value = fraction;

            var dialogBuilder = new Android.Support.V7.App.AlertDialog.Builder(Activity, Theme);
            dialogBuilder.SetView(view);
            dialogBuilder.SetTitle("Distance");
            dialogBuilder.SetNegativeButton("CANCEL", (sender, args) =>
            {
                // No callback
            });
            dialogBuilder.SetPositiveButton("OK", (sender, args) =>
            {
                view.RequestFocus();
                // The parts are joined as text and parsed in the invariant culture, so the dot is
                // the decimal separator on any device locale. For example, 12 and 5 give "12.5",
                // which parses to 12.5.
                var distance = float.Parse($"{integerPicker.Value}.{fractionalPicker.Value}", NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                // Null-conditional, since the listener is cleared on dismiss.
                _listener?.OnDistanceSet(distance);
            });
            return dialogBuilder.Create();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Releasing the listener here stops the dialog from holding on to the screen that
            // opened it.
            _listener = null;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // Cancel also dismisses the dialog explicitly, which then triggers OnDismiss.
            dialog.Dismiss();
        }
    }
}
