/*
 * Turns a failed network status into an alert dialog, logs an analytics event carrying that
 * alert's message, and returns the task from showing the dialog. Statuses with no matching case
 * skip both the event and the alert. The event title names the view model by its analytics title,
 * or by its runtime type name when that title is null or empty.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Mobile.Util;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.ViewModels
{
   public static class AlbevanViewModelResposeExtension
    {
        public static Task DefaultHandlingOnFailedResponse(this IBaseAlbevanViewModel viewModel, NetworkStatus status)
        {
            // Every listed case assigns this, and the default case returns early, so it is always
            // set once the switch ends.
            AlertOk alertDialog;
            switch (status)
            {
                case NetworkStatus.Undefined:
                    alertDialog = AlertDialogFactory.GetAlert(AlertDialogType.Undefined);
                    break;
                case NetworkStatus.NotReachable:
                    alertDialog = AlertDialogFactory.GetAlert(AlertDialogType.InternetFailure);
                    break;
                case NetworkStatus.ServiceUnavailable:
                    alertDialog = AlertDialogFactory.GetAlert(AlertDialogType.ServicesUnavailable);
                    break;
                case NetworkStatus.Unauthorized:
                    alertDialog = AlertDialogFactory.GetAlert(AlertDialogType.Unauthorised);
                    break;
                case NetworkStatus.NotFound404:
                    alertDialog = AlertDialogFactory.GetAlert(AlertDialogType.ResponseEmpty);
                    break;
                case NetworkStatus.SerializationError:
                    alertDialog = AlertDialogFactory.GetAlert(AlertDialogType.SerializationError);
                    break;
                default:
                    // Unlisted statuses return an already completed task, so callers can await the
                    // result either way.
                    return Task.FromResult(true);
            }
            // The event is logged before Show is called, so logging never waits on the dialog's
            // task.
            viewModel.LogServerCallIssueAlert(status, alertDialog.Message);
            return alertDialog.Show();
        }


        public static void LogServerCallIssueAlert(this IBaseAlbevanViewModel viewModel, NetworkStatus status, string message)
        {
            // For example, an empty AnalyticsTitle on a view model of type LoginViewModel gives
            // "Oops! Interrupter on LoginViewModel".
            var title = $"Oops! Interrupter on {(!string.IsNullOrEmpty(viewModel.AnalyticsTitle) ? viewModel.AnalyticsTitle : (viewModel.GetType().Name))}";
            var pair = new Dictionary<string, string> { { "Message", message } };
            Analytics.TrackEvent(title, pair);
        }
    }
}
