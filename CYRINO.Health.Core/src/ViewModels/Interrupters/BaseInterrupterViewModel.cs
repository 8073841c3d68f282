/*
 * Generic base for interrupter screens that return a TResult. Its single button command is created
 * once and cached, and clicking it closes the screen through the result navigation service
 * resolved from the MvvmCross container.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.ViewModels.Interrupters
{
    public abstract class BaseInterrupterViewModel<TParams, TResult> : AlbevanViewModelResult<TParams, TResult>
        where TParams : AlbevanViewModelParameter
    {
        private ICommand _buttonCommand;

        public ICommand ButtonCommand => _buttonCommand ?? (_buttonCommand = new AlbevanCommand(OnButtonClick));

        /// <summary>
        /// Virtual so subclasses can do their own work on click; the base version only closes this
        /// view model via Close&lt;TResult&gt;(this).
        /// </summary>
        protected virtual void OnButtonClick()
        {
            Mvx.Resolve<IAlbevanResultNavigationService>().Close<TResult>(this);
        }
    }
}
