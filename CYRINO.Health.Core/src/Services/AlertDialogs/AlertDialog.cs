using System.Threading.Tasks;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Services.AlertDialogs
{
    /// <summary>
    /// An alert the platform presenter shows; Show completes with the answer once a button is
    /// pressed or the alert is cancelled.
    /// </summary>
    public abstract class AlertDialog<TResult>
    {
        private readonly TaskCompletionSource<TResult> _result = new TaskCompletionSource<TResult>();

        public string Title { get; set; }

        public string Message { get; set; }

        public Task<TResult> Show()
        {
            Mvx.Resolve<IAlertDialogPresenter>().ShowDialog(this);
            return _result.Task;
        }

        /// <summary>
        /// Only the first answer counts.
        /// </summary>
        public void SetResult(TResult result)
        {
            _result.TrySetResult(result);
        }

        /// <summary>
        /// Back or a tap outside answers with the default value.
        /// </summary>
        public virtual void OnCancel()
        {
            SetResult(default(TResult));
        }
    }

    public class AlertOk : AlertDialog<bool>
    {
        public string Button { get; set; } = "Ok";

        public void OkClicked()
        {
            SetResult(true);
        }
    }

    public class AlertConfirmation : AlertDialog<bool>
    {
        public string OkButton { get; set; } = "Ok";

        public string CancelButton { get; set; } = "Cancel";

        public void OkClicked()
        {
            SetResult(true);
        }

        public void CancelClicked()
        {
            SetResult(false);
        }
    }

    /// <summary>
    /// Answers true for the positive button, false for the negative and null for the neutral one.
    /// </summary>
    public class AlertThreeChoices : AlertDialog<bool?>
    {
        public string PositiveButton { get; set; }

        public string NegativeButton { get; set; }

        public string NeutralButton { get; set; }

        public void PositiveButtonClicked()
        {
            SetResult(true);
        }

        public void NegativeButtonClicked()
        {
            SetResult(false);
        }

        public void NeutralButtonClicked()
        {
            SetResult(null);
        }
    }

    /// <summary>
    /// Answers with the name of the action chosen, or null when cancelled.
    /// </summary>
    public class AlertActionList : AlertDialog<string>
    {
        public System.Collections.Generic.List<AlertActionButton> ActionButtons { get; set; }
    }

    public class AlertActionButton
    {
        public enum ActionStyle
        {
            Default,
            Bold,
            Destructive
        }

        public AlertActionButton(string actionName, ActionStyle style = ActionStyle.Default)
        {
            ActionName = actionName;
            Style = style;
        }

        public string ActionName { get; }

        public ActionStyle Style { get; }
    }
}
