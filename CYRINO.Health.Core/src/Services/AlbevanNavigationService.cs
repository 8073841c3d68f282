/*
 * Keeps a logical stack of view model types alongside MvvmCross navigation, so that close and
 * replace requests can work out which on-screen view model to remove. Navigate calls push the
 * target type onto LogicalStack and then delegate to IMvxNavigationService. Close and Replace pop
 * LogicalStack down to and including the named type. They then read the physical stack from
 * INavigationStackProvider and pop that snapshot until its top matches the new logical top, which
 * picks the view model to close. Every method shares LogicalStack and changes it before making the
 * physical navigation call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.Navigation.EventArguments;
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Services
{
    public class AlbevanNavigationService : IAlbevanNavigationService, IResultNavigation, IAlbevanResultNavigationService
    {
        private readonly IMvxViewModelLoader _mvxViewModelLoader;
        /// <summary>
        /// The top entry is the type of the current screen. Only PopLogicalStackInclusive and
        /// TraceNavigationStacks lock it; the other members change it without a lock.
        /// </summary>
        protected readonly Stack<Type> LogicalStack = new Stack<Type>();

        protected INavigationStackProvider PhysicalStackProvider { get; }
        protected IMvxNavigationService MvxNavigationService { get; }

        public AlbevanNavigationService(IMvxNavigationService navService, INavigationStackProvider physicalStackProvider, IMvxViewModelLoader mvxViewModelLoader)
        {
            _mvxViewModelLoader = mvxViewModelLoader;
            PhysicalStackProvider = physicalStackProvider;
            MvxNavigationService = navService;
            MvxNavigationService.AfterNavigate += NavigationService_After;
            MvxNavigationService.AfterClose += NavigationService_After;
        }

        private void NavigationService_After(object sender, NavigateEventArgs e)
        {
        }

        /// <summary>
        /// Leaves the logical stack holding just the given view model's runtime type, or empty when
        /// viewModel is null; the physical stack is not touched.
        /// </summary>
        public void ResetStack(IBaseViewModel viewModel)
        {
            LogicalStack.Clear();
            if (viewModel != null)
            {
                LogicalStack.Push(viewModel.GetType());
            }
        }

        /// <summary>
        /// Rebuilds the logical stack as HomeViewModel, plus TViewModel when it differs, then makes
        /// the screen match. If a TViewModel instance is already on the physical stack, the view
        /// models above it are closed; otherwise TViewModel is navigated to on top of whatever is
        /// shown.
        /// </summary>
        public async Task ResetRoot<TViewModel>()
            where TViewModel : AlbevanViewModel<AlbevanViewModelParameter>
        {
            var rootViewModelType = typeof(HomeViewModel);
            var targetViewModelType = typeof(TViewModel);
            LogicalStack.Clear();
            LogicalStack.Push(rootViewModelType);

            if (targetViewModelType != rootViewModelType)
            {
                LogicalStack.Push(targetViewModelType);
            }

            var physicalStack = await PhysicalStackProvider.GetCurrentPhysicalNavigationStackAsync();
            var existedInStackViewModel = physicalStack.Any(stackViewModel => targetViewModelType.IsInstanceOfType(stackViewModel));

            if (existedInStackViewModel)
            {
                // Nothing is closed when the target is already on top. Otherwise, with physical
                // stack Home, A, B (B on top) and target A, the helper pops B, sees A on top and
                // returns B to close. The helper compares exact runtime types, while the check
                // above uses IsInstanceOfType.
                var modelTypeToClose = targetViewModelType.IsInstanceOfType(physicalStack.Peek())
                    ? null
                    : GetPhysicalStackViewModelToClose(physicalStack, targetViewModelType);
                if (modelTypeToClose != null)
                {
                    await MvxNavigationService.Close(modelTypeToClose);
                }
            }
            else
            {
                await MvxNavigationService.Navigate<TViewModel>();
            }
        }

        public Stack<Type> GetNavigationStack()
        {
            return LogicalStack.Clone();
        }

        public async Task Navigate<TViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : AlbevanViewModel<AlbevanViewModelParameter>
        {
            // Because the push comes first, a duplicate-top exception stops the call before any
            // navigation happens.
            PushLogicalStack(typeof(TViewModel));
            await MvxNavigationService.Navigate<TViewModel>(presentationBundle);
        }

        public async Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : AlbevanViewModel<TParameter>
            where TParameter : AlbevanViewModelParameter
        {
            PushLogicalStack(typeof(TViewModel));
            await MvxNavigationService.Navigate<TViewModel, TParameter>(param, presentationBundle);
        }

        private void PushLogicalStack(Type viewModelType)
        {
            // On iOS a TabBarViewModel entry is recorded as HomeViewModel, so the duplicate check
            // and later pops treat the two as one screen.
            if (AppRes.Platform == PlatformType.iOS && viewModelType == typeof(TabBarViewModel))
            {
                viewModelType = typeof(HomeViewModel);
            }

            // Pushing the type already on top is refused with an exception; an empty stack accepts
            // any type.
            if (LogicalStack.Count > 0 && LogicalStack.Peek() == viewModelType)
            {
                throw new InvalidOperationException("Unable to push ViewModel that already on top.");
            }

            LogicalStack.Push(viewModelType);
        }

        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
            where TViewModel : AlbevanViewModelResult<TParameter, TResult>
            where TParameter : AlbevanViewModelParameter
        {
            // Pushes directly instead of through PushLogicalStack, so this path has no
            // duplicate-top check and no iOS tab bar substitution.
            LogicalStack.Push(typeof(TViewModel));
            return MvxNavigationService.Navigate<TViewModel, TParameter, TResult>(param, presentationBundle, cancellationToken);
        }

        public Task Replace<TNewViewModel>(Type replacingViewModelType, IMvxBundle presentationBundle = null)
            where TNewViewModel : AlbevanViewModel<AlbevanViewModelParameter>
        {
            return Replace(replacingViewModelType, typeof(TNewViewModel), request => 
                _mvxViewModelLoader.LoadViewModel(request, new AlbevanViewModelParameter(), null), presentationBundle);
        }

        public Task Replace<TViewModel, TNewViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : IBaseViewModel
            where TNewViewModel : AlbevanViewModel<AlbevanViewModelParameter>
        {
            return Replace<TNewViewModel>(typeof(TViewModel), presentationBundle);
        }
        
        public Task Replace<TViewModel, TNewViewModel, TNewViewModelParameter>(TNewViewModelParameter parameter, IMvxBundle presentationBundle = null)
            where TViewModel : IBaseViewModel 
            where TNewViewModel : AlbevanViewModel<TNewViewModelParameter>
            where TNewViewModelParameter : AlbevanViewModelParameter
        {
            return Replace(typeof(TViewModel), typeof(TNewViewModel), request =>
                _mvxViewModelLoader.LoadViewModel(request, parameter, null), presentationBundle);
        }
        
        /// <summary>
        /// With logical stack Home, A, B, replacing B with C pops B and leaves A on top. The
        /// physical snapshot is popped down to A, giving B as the model to close. C differs from A,
        /// so C is pushed (Home, A, C) and a ReplacePresentationHint swaps B for C. Replacing B
        /// with A instead just closes B and returns to the existing A.
        /// </summary>
        private async Task Replace(Type replacingViewModelType, Type newNavigationToViewModelType, Func<MvxViewModelInstanceRequest, IMvxViewModel> loadViewModelFunc, IMvxBundle presentationBundle = null)
        {
            PopLogicalStackInclusive(replacingViewModelType);
            var physicalStack = await PhysicalStackProvider.GetCurrentPhysicalNavigationStackAsync();
            // This is null when the pop emptied the logical stack; the helper then returns the
            // bottom physical view model.
            var stackPeekType = LogicalStack.Count > 0 ? LogicalStack.Peek() : null;
            var physycalStackViewModelToClose = GetPhysicalStackViewModelToClose(physicalStack, stackPeekType);
            
            if (stackPeekType == newNavigationToViewModelType)
            {
                await MvxNavigationService.Close(physycalStackViewModelToClose);
            }
            else
            {
                LogicalStack.Push(newNavigationToViewModelType);
                var request = new MvxViewModelInstanceRequest(newNavigationToViewModelType) { PresentationValues = presentationBundle?.SafeGetData() };
                request.ViewModelInstance = loadViewModelFunc.Invoke(request);
                var presentationHint = new ReplacePresentationHint(physycalStackViewModelToClose, request);
                MvxNavigationService.ChangePresentation(presentationHint);
            }
        }

        public Task<bool> Close(IBaseViewModel viewModel)
        {
            return Close(viewModel.GetType());
        }

        /// <summary>
        /// ModifyStackAndGetCloseModel updates the logical stack and picks the physical view model.
        /// That model, which may be null, is passed to MvvmCross Close, and its result is returned.
        /// </summary>
        public async Task<bool> Close(Type viewModelType)
        {
            var physicalStack = await PhysicalStackProvider.GetCurrentPhysicalNavigationStackAsync();
            var modelTypeToClose = ModifyStackAndGetCloseModel(physicalStack, viewModelType);
            return await MvxNavigationService.Close(modelTypeToClose);
        }

        public Task<bool> Close<TResult>(IBaseViewModelResult<TResult> viewModel, TResult result)
        {
            TryPopLogicalStack();
            return MvxNavigationService.Close<TResult>(viewModel, result);
            
            // Requires the closing view model's exact type to be the logical top, otherwise it
            // throws before anything is closed. An empty logical stack also throws, from
            // Stack.Peek.
            void TryPopLogicalStack()
            {
                if (LogicalStack.Peek() != viewModel.GetType())
                {
                    throw new InvalidOperationException($"Invalid state of {LogicalStack}. {nameof(TryPopLogicalStack)}");
                }
                LogicalStack.Pop();
            }
        }

        /// <summary>
        /// With an empty logical stack no pop is made, and the null top makes the helper return the
        /// bottom physical view model. Otherwise the stack is popped down to viewModelType. If no
        /// entry matched, the logical stack is left empty and null is returned without looking at
        /// the physical stack.
        /// </summary>
        private IMvxViewModel ModifyStackAndGetCloseModel(Stack<IMvxViewModel> physicalStack, Type viewModelType)
        {
            if (LogicalStack.Count == 0 || PopLogicalStackInclusive(viewModelType))
            {
                var newPeekModelType = LogicalStack.Count > 0 ? LogicalStack.Peek() : null;
                return GetPhysicalStackViewModelToClose(physicalStack, newPeekModelType);
            }
            return null;
        }

        /// <summary>
        /// Pops the given physical stack, changing it, until the entry now on top has exactly
        /// newPeekModelType. Returns the last popped view model, which is the lowest screen above
        /// that entry. With no match or a null type, popping runs to the bottom and the bottom
        /// entry is returned. A one-entry stack returns that entry; a null or empty stack gives
        /// null.
        /// </summary>
        private static IMvxViewModel GetPhysicalStackViewModelToClose(Stack<IMvxViewModel> physicalStack, Type newPeekModelType)
        {
            if (physicalStack == null || physicalStack.Count == 0)
            {
                return null;
            }
            IMvxViewModel model;
            do
            {
                model = physicalStack.Pop();

                if (physicalStack.Count <= 0)
                {
                    break;
                }
            } while (physicalStack.Peek()?.GetType() != newPeekModelType);

            return model;
        }

        /// <summary>
        /// Pops at least one entry and stops right after removing the first one assignable to
        /// modelTypeToClose, so a subtype entry matches its base type. Returns false with the
        /// logical stack emptied when nothing matched; on an empty stack the first Pop throws.
        /// </summary>
        private bool PopLogicalStackInclusive(Type modelTypeToClose)
        {
            lock (LogicalStack)
            {
                do
                {
                    var logicalViewModel = LogicalStack.Pop();
                    // dirty usage of MvvmCross internal for ability to pop screens that eligible for pop
                    if (modelTypeToClose.IsAssignableFrom(logicalViewModel))
                    {
                        return true;
                    }
                } while (LogicalStack.Count > 0);
                return false;
            }
        }

        /// <summary>
        /// Logs a two-column table of the physical and logical stacks, one row per depth starting
        /// from the top. Physical names are padded to 35 characters, and the shorter stack's rows
        /// are filled with dashes.
        /// </summary>
        private async Task TraceNavigationStacks()
        {
            var traceBuilder = new System.Text.StringBuilder("     NAVIGATION STACK       " + Environment.NewLine);
            ICollection<Type> logicalStackCollection;
            lock (LogicalStack)
                logicalStackCollection = LogicalStack.ToList();
            
            var physicalStackCollection = (await PhysicalStackProvider.GetCurrentPhysicalNavigationStackAsync()).ToList();
            var maxStackLength = Math.Max(logicalStackCollection.Count, physicalStackCollection.Count);
            const int tabSize = 35;

            for (var i = 0; i < maxStackLength; i++)
            {
                var physicalVmName = i < physicalStackCollection.Count ? physicalStackCollection[i].GetType().Name : "----";
                traceBuilder.Append($" ->  {physicalVmName}").Append(' ', Math.Max(tabSize - physicalVmName.Length, 0));
                
                var logicalVmName = i < logicalStackCollection.Count ? logicalStackCollection.ElementAt(i).Name : "----";
                traceBuilder.Append($"{logicalVmName}  {Environment.NewLine}");
            }

            Logger.Debug(traceBuilder.ToString());
        }
    }
}
