/*
 * Wraps each kind of alert the app needs in a small async call: each method fills in one of the
 * AlertDialog types and returns the task from its Show, which completes only when the member
 * answers or dismisses the alert. Callers therefore await the answer, not just the showing. Calls
 * for the end of a workout go through ShowThreeChoicesDialog, and their nullable answer becomes an
 * AlertAnswerType.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels.Dialogs;

namespace CYRINO.Health.Core.Services.AlertDialogs
{
    /// <summary>
    /// Builds the alerts and shows them through the platform's IAlertDialogPresenter.
    /// </summary>
    public class AlertDialogService : IAlertDialogService
    {
        public Task<string> ShowActionListDialog(string title, List<AlertActionButton> actionbuttons)
        {
            return new AlertActionList { Title = title, ActionButtons = actionbuttons }.Show();
        }

        /// <summary>
        /// The caller's cancel entry is an ordinary button, so choosing it answers with the
        /// cancelAction text, while back or a tap outside answers null; callers must treat both as
        /// a cancel.
        /// </summary>
        public Task<string> ShowActionListDialog(string title, List<string> actions, string cancelAction = "Cancel")
        {
            var buttons = actions.Select(action => new AlertActionButton(action)).ToList();
            // For actions Edit and Delete the list is Edit, Delete and then Cancel, the last one
            // bold.
            buttons.Add(new AlertActionButton(cancelAction, AlertActionButton.ActionStyle.Bold));
            return ShowActionListDialog(title, buttons);
        }

        public Task ShowAlert(AlertDialogType alertType)
        {
            // The factory's alert answers with a value, but only its completion is passed on.
            return AlertDialogFactory.GetAlert(alertType).Show();
        }

        /// <summary>
        /// Dismissing the alert answers false, the same as the cancel button.
        /// </summary>
        public Task<bool> ShowConfirmationDialog(string title, string message, string okButtonName = "Ok", string cancelButtonName = "Cancel")
        {
            return new AlertConfirmation { Title = title, Message = message, OkButton = okButtonName, CancelButton = cancelButtonName }.Show();
        }

        /// <summary>
        /// Positive ends and saves, Negative ends without saving, Neutral goes back to the workout.
        /// </summary>
        public async Task<AlertAnswerType> ShowEndWorkoutAlert()
        {
            // Only the message is shown; the title is left empty.
            var answer = await ShowThreeChoicesDialog(string.Empty, AppRes.Strings.ConfirmEndWorkout,
                AppRes.Strings.EndSaveWorkout, AppRes.Strings.EndWithoutSaveWorkout, AppRes.Strings.BackToWorkout);
            // Back or a tap outside gives null, so it maps to Neutral and returns to the workout
            // rather than ending it.
            return answer == null ? AlertAnswerType.Neutral : answer.Value ? AlertAnswerType.Positive : AlertAnswerType.Negative;
        }

        public Task ShowOkDialog(string title, string message, string buttonName = "Ok")
        {
            // The bool answer is dropped, so the task only tells the caller that the alert has
            // closed.
            return new AlertOk { Title = title, Message = message, Button = buttonName }.Show();
        }

        public Task<bool?> ShowThreeChoicesDialog(string title, string message, string positiveButtonName = "Yes", string negativeButtonName = "No", string neutralButtonName = "Cancel")
        {
            return new AlertThreeChoices
            {
                Title = title,
                Message = message,
                PositiveButton = positiveButtonName,
                NegativeButton = negativeButtonName,
                NeutralButton = neutralButtonName
            }.Show();
        }
    }
}
