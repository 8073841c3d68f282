// Stands in for MvvmCross.Core.Views.IMvxViewPresenter and MvxViewPresenter: shows requests, closes
// view models and acts on presentation hints; the base keeps the hint handlers added for hint types.
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void ChangePresentation(MvxPresentationHint hint);

        /// <summary>
        /// False when there was nothing to close.
        /// </summary>
        bool Close(IMvxViewModel viewModel);

        void AddPresentationHintHandler<THint>(Func<THint, bool> action)
            where THint : MvxPresentationHint;
    }

    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        private readonly Dictionary<Type, Func<MvxPresentationHint, bool>> _presentationHintHandlers = new Dictionary<Type, Func<MvxPresentationHint, bool>>();

        public abstract void Show(MvxViewModelRequest request);

        public abstract bool Close(IMvxViewModel viewModel);

        public void AddPresentationHintHandler<THint>(Func<THint, bool> action)
            where THint : MvxPresentationHint
        {
            _presentationHintHandlers[typeof(THint)] = hint => action((THint)hint);
        }

        /// <summary>
        /// Runs the handler added for the hint's type or a base of it; true when one handled it.
        /// </summary>
        protected bool HandlePresentationChange(MvxPresentationHint hint)
        {
            for (var type = hint.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (_presentationHintHandlers.TryGetValue(type, out var handler))
                {
                    return handler(hint);
                }
            }

            return false;
        }

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            HandlePresentationChange(hint);
        }
    }
}
