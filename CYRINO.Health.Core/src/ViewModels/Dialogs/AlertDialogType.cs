/*
 * Kinds of standard alert, passed to IAlertDialogService.ShowAlert.
 */
namespace CYRINO.Health.Core.ViewModels.Dialogs
{
    public enum AlertDialogType
    {
        ServicesUnavailable,
        InternetFailure,
        Undefined,
        ResponseEmpty,
        SerializationError,
        Unauthorised
    }
}
