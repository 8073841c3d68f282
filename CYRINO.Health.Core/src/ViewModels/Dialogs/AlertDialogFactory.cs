/*
 * Maps an AlertDialogType to a newly built single-button alert with a title, a message and an OK
 * label. Each handled type takes its message from AppRes.Strings, and any other value throws
 * ArgumentException.
 */
namespace CYRINO.Health.Core.ViewModels.Dialogs
{
    using CYRINO.Health.Core.Services.AlertDialogs;
    using System;
    using CYRINO.Health.Core.Resources;

    public static class AlertDialogFactory
    {
        public static AlertOk GetAlert(AlertDialogType type)
        {
            // AppRes.PlatformValue chooses one of its two arguments by argument position. Each
            // case passes the empty string and the exclamation in opposite positions for the title
            // and for the message prefix, so the exclamation goes into the title on one platform
            // and to the start of the message on the other. For example, where the first argument
            // is chosen, InternetFailure gives an empty title and a message that starts with
            // "Whoops! ".
            switch(type)
            { 
                case AlertDialogType.InternetFailure:
                    return new AlertOk
                    {
                        Title = AppRes.PlatformValue(string.Empty, "Whoops!"),
                        Message = AppRes.PlatformValue("Whoops! ", string.Empty) + AppRes.Strings.ServiceNotReachableErrorMessage,
                        Button = "OK"
                    };
                // ServicesUnavailable and Undefined add no prefix to the message. Where
                // PlatformValue picks its first argument, these alerts show an empty title and the
                // plain message.
                case AlertDialogType.ServicesUnavailable:
                    return new AlertOk
                    {
                        Title = AppRes.PlatformValue(string.Empty, "Oops!"),
                        Message = AppRes.Strings.ServicesUnavailableErrorMessage,
                        Button = "OK"
                    };
                case AlertDialogType.Undefined:
                    return new AlertOk
                    {
                        Title = AppRes.PlatformValue(string.Empty, "Oops!"),
                        Message = AppRes.Strings.ServiceUndefinedErrorMessage,
                        Button = "OK"
                    };
                case AlertDialogType.ResponseEmpty:
                    return new AlertOk
                    {
                        Title = AppRes.PlatformValue(string.Empty, "Oops!"),
                        Message = AppRes.PlatformValue("Oops! ", string.Empty) + AppRes.Strings.ServiceResponseEmptyErrorMessage,
                        Button = "OK"
                    };
                case AlertDialogType.SerializationError:
                    return new AlertOk
                    {
                        Title = AppRes.PlatformValue(string.Empty, "Oops!"),
                        Message = AppRes.PlatformValue("Oops! ", string.Empty) + AppRes.Strings.ServiceSerializationErrorMessage,
                        Button = "OK"
                    };
                case AlertDialogType.Unauthorised:
                    return new AlertOk
                    {
                        Title = AppRes.PlatformValue(string.Empty, "Whoops!"),
                        Message = AppRes.PlatformValue("Whoops! ", string.Empty) + AppRes.Strings.ServiceUnauthorizedErrorMessage,
                        Button = "OK"
                    };
                // Reached by any enum value that has no case here, including integers cast to
                // AlertDialogType.
                default:
                    throw new ArgumentException("Not implimented AlertDialogType");
            }
        }
    }
}
