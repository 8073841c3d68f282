/*
 * Wraps the MvvmCross Android phone-call task. The call is delegated to a new MvxPhoneCallTask.
 * Any exception is logged as critical and replaced by an informational toast saying the device
 * cannot make calls, so it never reaches the caller.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Plugins.PhoneCall;
using MvvmCross.Plugins.PhoneCall.Droid;

namespace CYRINO.Health.Droid.Infrastructure.Utilities
{
    public class CustomMvxPhoneCallTask : IMvxPhoneCallTask
    {
        public void MakePhoneCall(string name, string number)
        {
            var toastHelper = new ToastHelper();
            try
            {
                var preCallActionTask = new MvxPhoneCallTask();
                preCallActionTask.MakePhoneCall(name, number);
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message, LogLevel.Critical, string.Empty);
                toastHelper.ShowMessage("Unfortunately, your device doesn't allow phone calls", ToastType.Information);
            }
        }
    }
}
