/*
 * Navigation contract built on MvvmCross types. It opens, closes and replaces screens and resets
 * the stack. Navigate and Replace constrain the target to AlbevanViewModel of its parameter type,
 * so a mismatched parameter is a type error. Navigation that returns a result is inherited from
 * IResultNavigation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Services.Interfaces
{
    /// <summary>
    /// App navigation over MvvmCross; every target view model takes a parameter type that derives
    /// from AlbevanViewModelParameter.
    /// </summary>
    public interface IAlbevanNavigationService : IResultNavigation
    {
        Task<bool> Close(IBaseViewModel viewModel);
        Task<bool> Close(Type viewModelType);
        /// <summary>
        /// The form without a parameter targets view models typed with the base
        /// AlbevanViewModelParameter.
        /// </summary>
        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) 
            where TViewModel : AlbevanViewModel<AlbevanViewModelParameter>;    
        Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : AlbevanViewModel<TParameter>
            where TParameter : AlbevanViewModelParameter;
        /// <summary>
        /// Replaces the screen of type TViewModel with TNewViewModel. The last overload below names
        /// the replaced screen by a runtime Type instead of a type argument.
        /// </summary>
        Task Replace<TViewModel, TNewViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : IBaseViewModel
            where TNewViewModel : AlbevanViewModel<AlbevanViewModelParameter>;
        Task Replace<TViewModel, TNewViewModel, TNewViewModelParameter>(TNewViewModelParameter parameter, IMvxBundle presentationBundle = null)
            where TViewModel : IBaseViewModel
            where TNewViewModel : AlbevanViewModel<TNewViewModelParameter>
            where TNewViewModelParameter : AlbevanViewModelParameter;
        /// <summary>
        /// ResetStack takes a view model instance, while ResetRoot takes a type argument.
        /// </summary>
        void ResetStack(IBaseViewModel viewModel);
        Task ResetRoot<TViewModel>() where TViewModel : AlbevanViewModel<AlbevanViewModelParameter>;
        /// <summary>
        /// Holds view model types, not instances.
        /// </summary>
        Stack<Type> GetNavigationStack();
        Task Replace<TNewViewModel>(Type replacingViewModelType, IMvxBundle presentationBundle = null)
            where TNewViewModel : AlbevanViewModel<AlbevanViewModelParameter>;
    }
}
