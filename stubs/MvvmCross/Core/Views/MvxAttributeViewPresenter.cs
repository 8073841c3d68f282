// Stands in for MvvmCross.Core.Views.MvxAttributeViewPresenter: a presenter that reads the
// presentation attribute on the view for a view model and runs the show/close action kept for that
// attribute kind. The platform presenter fills AttributeTypesToActionsDictionary in
// RegisterAttributeTypes and says which attribute a view without one gets.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Core.Views
{
    public abstract class MvxAttributeViewPresenter : MvxViewPresenter
    {
        private IDictionary<Type, MvxPresentationAttributeAction> _attributeTypesToActionsDictionary;

        protected virtual IMvxViewsContainer ViewsContainer => Mvx.Resolve<IMvxViewsContainer>();

        /// <summary>
        /// Filled by RegisterAttributeTypes on first use.
        /// </summary>
        public IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary
        {
            get
            {
                if (_attributeTypesToActionsDictionary == null)
                {
                    _attributeTypesToActionsDictionary = new Dictionary<Type, MvxPresentationAttributeAction>();
                    RegisterAttributeTypes();
                }

                return _attributeTypesToActionsDictionary;
            }
        }

        public virtual void RegisterAttributeTypes()
        {
        }

        /// <summary>
        /// The attribute for a view that carries none.
        /// </summary>
        public abstract MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType);

        public virtual MvxBasePresentationAttribute GetPresentationAttribute(Type viewModelType)
        {
            var viewType = ViewsContainer.GetViewType(viewModelType);
            var attribute = viewType.GetCustomAttributes(typeof(MvxBasePresentationAttribute), true)
                                .OfType<MvxBasePresentationAttribute>()
                                .FirstOrDefault()
                            ?? CreatePresentationAttribute(viewModelType, viewType);
            attribute.ViewType = attribute.ViewType ?? viewType;
            attribute.ViewModelType = attribute.ViewModelType ?? viewModelType;
            return attribute;
        }

        public virtual MvxPresentationAttributeAction GetPresentationAttributeAction(Type viewModelType, out MvxBasePresentationAttribute attribute)
        {
            attribute = GetPresentationAttribute(viewModelType);
            for (var type = attribute.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (AttributeTypesToActionsDictionary.TryGetValue(type, out var action))
                {
                    return action;
                }
            }

            throw new MvxException($"No presentation action is registered for {attribute.GetType().Name}");
        }

        public override void Show(MvxViewModelRequest request)
        {
            var action = GetPresentationAttributeAction(request.ViewModelType, out var attribute);
            action.ShowAction(attribute.ViewType, attribute, request);
        }

        public override bool Close(IMvxViewModel viewModel)
        {
            if (viewModel == null)
            {
                return false;
            }

            var action = GetPresentationAttributeAction(viewModel.GetType(), out var attribute);
            return action.CloseAction(viewModel, attribute);
        }

        /// <summary>
        /// Hint handlers go first; a close hint that none handled closes its view model.
        /// </summary>
        public override void ChangePresentation(MvxPresentationHint hint)
        {
            if (HandlePresentationChange(hint))
            {
                return;
            }

            if (hint is MvxClosePresentationHint closeHint)
            {
                Close(closeHint.ViewModelToClose);
            }
        }

        /// <summary>
        /// The view model type a view type shows.
        /// </summary>
        protected Type GetAssociatedViewModelType(Type viewType)
        {
            return MvxViewModelViewLookupBuilder.GetViewModelType(viewType);
        }
    }
}
