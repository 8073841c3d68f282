/*
 * Base MvvmCross view model contract. It exposes shared toast, membership and alert services,
 * settable title and loading state, and four screen lifecycle hooks. Back handling is available
 * both as a command and as a method returning Task<bool>, so views can bind one and code can await
 * the other.
 */
using System.Windows.Input;
using System.Threading.Tasks;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public interface IBaseAlbevanViewModel : IMvxViewModel
    {
        IToastHelper ToastService { get; }
        IMembershipService MembershipService { get; }
        IAlertDialogService AlertDialogService { get; }

        string DisplayTitle { get; set; }

        string AnalyticsTitle { get; set; }

        string LoadingMessage { get; set; }

        bool ShowBlockingLoader { get; set; }

        void OnFinished();

        void ScreenAppearing();

        void ScreenAppeared();

        void ScreenDisappearing();

        void ScreenDisappeared();

        ICommand OnBackPressedCommand { get; }

        Task<bool> OnBackPressed();
    }
}
