/*
 * Receives the yes, no or cancel choice from a confirmation dialog.
 */
namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
    public interface ISlidingDialogListener
    {
        void OnConfirmYes();

        void OnConfirmNo();

        void OnConfirmCancel();
    }
}
