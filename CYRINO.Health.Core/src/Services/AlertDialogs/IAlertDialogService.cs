/*
 * Awaitable alert dialogs. Each method returns a Task, and most of them carry the user's choice as
 * a string, a bool, a nullable bool or an AlertAnswerType. Button labels default to fixed English
 * words.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels.Dialogs;

namespace CYRINO.Health.Core.Services.AlertDialogs
{
    public interface IAlertDialogService
    {
        /// <summary>
        /// The chosen action comes back as a string.
        /// </summary>
        Task<string> ShowActionListDialog(string title, List<AlertActionButton> actionbuttons);
        Task<string> ShowActionListDialog(string title, List<string> actions, string cancelAction = "Cancel");
        Task ShowAlert(AlertDialogType alertType);
        Task<bool> ShowConfirmationDialog(string title, string message,
            string okButtonName = "Ok", string cancelButtonName = "Cancel");
        Task<AlertAnswerType> ShowEndWorkoutAlert();
        Task ShowOkDialog(string title, string message, string buttonName = "Ok");
        /// <summary>
        /// The nullable bool leaves room for a third outcome besides true and false.
        /// </summary>
        Task<bool?> ShowThreeChoicesDialog(
            string title, string message, string positiveButtonName = "Yes", 
            string negativeButtonName = "No", string neutralButtonName = "Cancel");
    }
}
