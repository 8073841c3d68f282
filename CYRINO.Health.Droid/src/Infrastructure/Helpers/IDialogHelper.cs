/*
 * Shows a snack-bar message with one button that runs an action.
 */
using System;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public interface IDialogHelper
    {
        void ShowSnackBarDialog(string message, string buttonName, Action action);
    }
}
