using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.ViewModels
{
    /// <summary>
    /// Base of the screens: titles, the blocking loader, the app services, named cancellation
    /// tokens and the screen hooks. Prepare keeps the navigation parameter in Parameter; back
    /// closes the screen.
    /// </summary>
    public abstract class AlbevanViewModel<TParameter> : MvxViewModel<TParameter>, IBaseViewModel
        where TParameter : AlbevanViewModelParameter
    {
        private string _displayTitle;
        private string _loadingMessage;
        private bool _showBlockingLoader;
        private ICommand _onBackPressedCommand;

        public TParameter Parameter { get; protected set; }

        public IToastHelper ToastService => Mvx.Resolve<IToastHelper>();

        public IMembershipService MembershipService => Mvx.Resolve<IMembershipService>();

        public IAlertDialogService AlertDialogService => Mvx.Resolve<IAlertDialogService>();

        /// <summary>
        /// One source per name, so starting a request again cancels the one before it.
        /// </summary>
        public CancellationTokensController TokensController { get; } = new CancellationTokensController();

        public string DisplayTitle
        {
            get => _displayTitle;
            set => SetProperty(ref _displayTitle, value);
        }

        public string AnalyticsTitle { get; set; }

        public virtual string LoadingMessage
        {
            get => _loadingMessage;
            set => SetProperty(ref _loadingMessage, value);
        }

        public virtual bool ShowBlockingLoader
        {
            get => _showBlockingLoader;
            set => SetProperty(ref _showBlockingLoader, value);
        }

        public override void Prepare(TParameter parameter)
        {
            Parameter = parameter;
        }

        /// <summary>
        /// Commands built with this are disabled while the blocking loader shows.
        /// </summary>
        protected Func<bool> CanExecuteCommand()
        {
            return AlbevanViewModelBlockingLoaderExtension.CanExecuteCommand(this);
        }

        public virtual void OnFinished()
        {
        }

        public virtual void ScreenAppearing()
        {
        }

        public virtual void ScreenAppeared()
        {
        }

        public virtual void ScreenDisappearing()
        {
        }

        public virtual void ScreenDisappeared()
        {
        }

        public ICommand OnBackPressedCommand => _onBackPressedCommand ?? (_onBackPressedCommand = new AlbevanAsyncCommand(() => OnBackPressed()));

        /// <summary>
        /// Closes the screen; the result tells whether it was closed.
        /// </summary>
        public virtual Task<bool> OnBackPressed()
        {
            return NavigationService.Close(this);
        }

        public IAlbevanNavigationService NavigationService => Mvx.Resolve<IAlbevanNavigationService>();
    }

    /// <summary>
    /// A screen that takes no parameter of its own.
    /// </summary>
    public abstract class AlbevanViewModel : AlbevanViewModel<AlbevanViewModelParameter>
    {
    }

    /// <summary>
    /// A screen that hands a TResult back to the one that opened it, with the same members as
    /// AlbevanViewModel; back hands back the default value.
    /// </summary>
    public abstract class AlbevanViewModelResult<TParameter, TResult> : MvxViewModel<TParameter, TResult>, IBaseViewModelResult<TResult>
        where TParameter : AlbevanViewModelParameter
    {
        private string _displayTitle;
        private string _loadingMessage;
        private bool _showBlockingLoader;
        private ICommand _onBackPressedCommand;

        public TParameter Parameter { get; protected set; }

        public IToastHelper ToastService => Mvx.Resolve<IToastHelper>();

        public IMembershipService MembershipService => Mvx.Resolve<IMembershipService>();

        public IAlertDialogService AlertDialogService => Mvx.Resolve<IAlertDialogService>();

        /// <summary>
        /// One source per name, so starting a request again cancels the one before it.
        /// </summary>
        public CancellationTokensController TokensController { get; } = new CancellationTokensController();

        public string DisplayTitle
        {
            get => _displayTitle;
            set => SetProperty(ref _displayTitle, value);
        }

        public string AnalyticsTitle { get; set; }

        public virtual string LoadingMessage
        {
            get => _loadingMessage;
            set => SetProperty(ref _loadingMessage, value);
        }

        public virtual bool ShowBlockingLoader
        {
            get => _showBlockingLoader;
            set => SetProperty(ref _showBlockingLoader, value);
        }

        public override void Prepare(TParameter parameter)
        {
            Parameter = parameter;
        }

        /// <summary>
        /// Commands built with this are disabled while the blocking loader shows.
        /// </summary>
        protected Func<bool> CanExecuteCommand()
        {
            return AlbevanViewModelBlockingLoaderExtension.CanExecuteCommand(this);
        }

        public virtual void OnFinished()
        {
        }

        public virtual void ScreenAppearing()
        {
        }

        public virtual void ScreenAppeared()
        {
        }

        public virtual void ScreenDisappearing()
        {
        }

        public virtual void ScreenDisappeared()
        {
        }

        public ICommand OnBackPressedCommand => _onBackPressedCommand ?? (_onBackPressedCommand = new AlbevanAsyncCommand(() => OnBackPressed()));

        /// <summary>
        /// Closes the screen; the result tells whether it was closed.
        /// </summary>
        public virtual Task<bool> OnBackPressed()
        {
            return NavigationService.Close(this);
        }

        public IAlbevanResultNavigationService NavigationService => Mvx.Resolve<IAlbevanResultNavigationService>();
    }

    public abstract class AlbevanViewModelResult<TResult> : AlbevanViewModelResult<AlbevanViewModelParameter, TResult>
    {
    }
}
