/*
 * Abstracts toast display: a typed message, a toast shown or hidden by flag, and a switch allowing
 * the no-internet toast.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IToastHelper
    {
        void ShowMessage(string message, ToastType type = ToastType.Default);
        void ShowToast(string message, bool show);
        void AllowShowNoInternetToast(bool isAllowed);
    }
}
