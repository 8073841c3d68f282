/*
 * Starts phone calls and email drafts through the injected platform tasks, and shows dialogs
 * through the alert service. MakeCallWithDialogAsync formats the number for a confirmation dialog
 * and then hands the raw number to MakeCall. SendEmailAsync checks its arguments and awaits a
 * one-time warning about email before it opens the composer. A boolean setting records whether
 * that warning was accepted, and the settings service keeps it between calls.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CYRINO.Health.Core.Converters;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Plugins.PhoneCall;

namespace CYRINO.Health.Core.Services
{
    public class ContactService : IContactService
    {
        private readonly ISettingsService _settingsService;
        private readonly IComposeEmailTask _composeEmailTask;
        private readonly IMvxPhoneCallTask _phoneCallTask;
        private readonly IAlertDialogService _alertService;

        public ContactService(
            ISettingsService settingsService, 
            IComposeEmailTask composeEmailTask,
            IMvxPhoneCallTask phoneCallTask,
            IAlertDialogService alertService)
        {
            _settingsService = settingsService;
            _composeEmailTask = composeEmailTask;
            _alertService = alertService;
            _phoneCallTask = phoneCallTask;
        }

        public void MakeCall(string phone = null)
        {
            try
            {
                // A null or empty number returns without any call or error.
                if (string.IsNullOrEmpty(phone))
                {
                    return;
                }

                // The number is passed as both arguments, so it also serves as the display name
                // for the call.
                _phoneCallTask.MakePhoneCall(phone, phone);
            }
            catch (Exception ex)
            {
                // Failures from the platform call go to HandleException and are not rethrown, so
                // callers never see them.
                ex.HandleException();
            }
        }

        public async Task MakeCallWithDialogAsync(string phone = null)
        {
            if (string.IsNullOrEmpty(phone))
            {
                return;
            }

            // The formatted number is shown only in the dialog; MakeCall still dials the raw
            // input.
            string formatedPhone =
                new PhoneNumberValueConverter().Convert(phone, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture) as string;

            if (await _alertService.ShowConfirmationDialog(formatedPhone, null, AppRes.Strings.Call, "Cancel"))
            {
                MakeCall(phone);
            }
        }

        public async Task SendEmailAsync(string to, string subject)
		{
			try
            {
                if (string.IsNullOrEmpty(to))
                {
                    // These argument exceptions are caught below and only logged, so the method
                    // returns quietly without showing a dialog.
                    throw new InvalidDataException($"Wrong argument for {nameof(to)}");
                }

                if (string.IsNullOrEmpty(subject))
                {
                    throw new InvalidDataException($"Wrong argument for {nameof(subject)}");
                }

                // The result of the warning is not checked, so the composer opens whether the user
                // chose Ok or Cancel.
                await ShowOneOffEmailSecurityWarningDialog();

                _composeEmailTask.ComposeEmail(to, string.Empty, subject, string.Empty);
            }
            catch (InvalidDataException ex)
            {
                Logger.Error(ex.Message, LogLevel.Off);
            }
            catch (Exception)
			{
                // Any other exception, including one thrown by the warning dialog or the composer,
                // shows this same message.
                await _alertService.ShowOkDialog(
                    null,
                    "No email accounts configured. Add a mail account in Settings to send mail from Contoso Wellness.",
                    "Ok");
            }
        }

        private async Task ShowOneOffEmailSecurityWarningDialog()
        {
            if (!_settingsService.GetBooleanSetting(DBSetting.Setting.EmailSecurityInterrupterShown))
            {
                if (await _alertService.ShowConfirmationDialog(
                    null,
                    "Please avoid sending any sensitive health information through email, as communications through this channel are not encrypted.",
                    "Ok",
                    "Cancel"))
                {
                    // The flag is saved only on Ok, so after a Cancel the warning appears again on
                    // the next email.
                    _settingsService.SaveSetting(DBSetting.Setting.EmailSecurityInterrupterShown, true);
                }
            }
        }
    }
}
