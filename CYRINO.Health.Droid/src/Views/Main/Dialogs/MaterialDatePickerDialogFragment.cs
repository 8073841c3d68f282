using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;

namespace CYRINO.Health.Droid.Views.Main.Dialogs
{
	/// <summary>
	/// A fixed Java name and a parameterless constructor, so Android can find and build the class
	/// again when it recreates the fragment. A rotation keeps this instance, with its dates and
	/// listener, as it keeps the screens that open the picker.
	/// </summary>
	[Register("lt.app.health.droid.views.main.MaterialDatePickerDialogFragment")]
	public class MaterialDatePickerDialogFragment : AppCompatDialogFragment
	{
		private DateTime _date;
		private readonly DateTime _minDate;
		private readonly DatePickerDialog.IOnDateSetListener _listener;

		/// <summary>
		/// For Android, when it restores the fragment after the process has ended: the dialog
		/// brings back the date it showed, but no listener, so a date picked then reaches no screen.
		/// </summary>
		public MaterialDatePickerDialogFragment()
		{
		}

		/// <summary>
		/// Leaving minDate at its default means no lower limit is set.
		/// </summary>
		public MaterialDatePickerDialogFragment(
			DatePickerDialog.IOnDateSetListener listener,
			DateTime date, 
			DateTime minDate = default(DateTime))
		{
			_date = date;
			_minDate = minDate;
			_listener = listener;
			RetainInstance = true;
		}

		public override Dialog OnCreateDialog(Bundle savedState)
		{
			// Android's DatePicker counts months from 0 and .NET counts them from 1, so the month
			// is reduced by one.
			var datePickerDialog = new DatePickerDialog(Activity, _listener, _date.Year, _date.Month - 1, _date.Day);
			if (_minDate != default(DateTime))
			{
				var calendar = Java.Util.Calendar.Instance;
				// The minimum is set to midnight of minDate in the device's default time zone, so
				// that whole day can be picked.
				calendar.Set(_minDate.Year, _minDate.Month - 1, _minDate.Day, 0, 0, 0);
				datePickerDialog.DatePicker.MinDate = calendar.TimeInMillis;
			}
			return datePickerDialog;
		}

		public override void OnCancel(IDialogInterface dialog)
		{
			base.OnCancel(dialog);
			dialog.Dismiss();
		}
	}
}
