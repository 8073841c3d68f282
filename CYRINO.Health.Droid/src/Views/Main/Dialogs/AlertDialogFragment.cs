/*
 * Turns a core alert model into an AppCompat alert dialog hosted in a dialog fragment.
 * OnCreateDialog chooses a setup method by the alert's concrete type. Each setup method fills the
 * shared builder with a message, an optional title and buttons whose click handlers call back into
 * the alert model. Cancelling the dialog is passed on to the model's OnCancel. A null alert or an
 * unrecognised alert type dismisses the fragment, but a dialog built by the builder is still
 * returned.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using CYRINO.Health.Core.Services.AlertDialogs;

namespace CYRINO.Health.Droid.Views.Main.Dialogs
{
	public class AlertDialogFragment<TResult> : AppCompatDialogFragment
	{
		private readonly AlertDialog<TResult> _alert;

		public AlertDialogFragment(AlertDialog<TResult> alert)
		{
			_alert = alert;
		}

		/// <summary>
		/// This is the runtime re-creation constructor. It leaves _alert null, so OnCreateDialog
		/// takes the dismiss path for such an instance.
		/// </summary>
		protected AlertDialogFragment(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetStyle(StyleNormal, Resource.Style.ThemeBaseDialog);
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedState)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Theme);

			if (_alert != null)
			{
				switch (_alert)
				{
					case AlertOk alertOk:
						SetupOkAlert(alertOk, builder);
						break;
					case AlertConfirmation alertConfirmation:
						SetupYesNoAlert(alertConfirmation, builder);
						break;
					case AlertThreeChoices alertThreeChoices:
						SetupThreeChoicesAlert(alertThreeChoices, builder);
						break;
					case AlertActionList alertActionList:
						SetupActionListAlert(alertActionList, builder);
						break;
					default:
						DismissAllowingStateLoss();
						break;
				}
			}
			else
			{
				DismissAllowingStateLoss();
			}
			// Every path reaches this line, so Android always receives a dialog object, even when
			// the fragment has just been dismissed.
			return builder.Create();
		}

		public override void OnCancel(IDialogInterface dialog)
		{
			base.OnCancel(dialog);
			
			_alert.OnCancel();
		}

		private void SetupOkAlert(AlertOk alert, AlertDialog.Builder builder)
		{
			builder.SetMessage(alert.Message);
			if (!string.IsNullOrEmpty(alert.Title))
			{
				builder.SetTitle(alert.Title);
			}

			// Button captions are upper-cased here, so the model can supply them in any case.
			builder.SetPositiveButton(alert.Button.ToUpper(), (o, a) => { alert.OkClicked(); });
		}

		private void SetupYesNoAlert(AlertConfirmation alert, AlertDialog.Builder builder)
		{
			builder.SetMessage(alert.Message);
			if (!string.IsNullOrEmpty(alert.Title))
			{
				builder.SetTitle(alert.Title);
			}

			builder.SetPositiveButton(alert.OkButton.ToUpper(), (o, a) => { alert.OkClicked(); });
			builder.SetNegativeButton(alert.CancelButton.ToUpper(), (o, a) => { alert.CancelClicked(); });
		}

		private void SetupThreeChoicesAlert(AlertThreeChoices alert, AlertDialog.Builder builder)
		{
			builder.SetMessage(alert.Message);
			if (!string.IsNullOrEmpty(alert.Title))
			{
				builder.SetTitle(alert.Title);
			}

			builder.SetPositiveButton(alert.PositiveButton.ToUpper(), (o, a) => { alert.PositiveButtonClicked(); });
			builder.SetNegativeButton(alert.NegativeButton.ToUpper(), (o, a) => { alert.NegativeButtonClicked(); });
			builder.SetNeutralButton(alert.NeutralButton.ToUpper(), (o, a) => { alert.NeutralButtonClicked(); });
		}
		
		private void SetupActionListAlert(AlertActionList alert, AlertDialog.Builder builder)
		{
			builder.SetTitle(alert.Title);
			
			// The names are copied into a list that the click handler captures. args.Which is the
			// index of the tapped row, so tapping index 2 returns the third action's name. The
			// result is the name rather than the action object, so two actions with the same name
			// cannot be told apart.
			System.Collections.Generic.List<string> buttons = alert.ActionButtons.Select(x => x.ActionName).ToList();

			builder.SetItems(buttons.ToArray(),
				(s, args) =>
				{
					string buttonName = buttons[args.Which];
					alert.SetResult(buttonName);
				});
		}
	}
}
