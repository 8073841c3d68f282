/*
 * Shows a prebuilt AlertDialog whose answer has type TResult.
 */
namespace CYRINO.Health.Core.Services.AlertDialogs
{
    public interface IAlertDialogPresenter 
    {
        void ShowDialog<TResult>(AlertDialog<TResult> alertDialog); 
    }
}
