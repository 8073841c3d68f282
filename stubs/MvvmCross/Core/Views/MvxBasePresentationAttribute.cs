// Stands in for MvvmCross.Core.Views.MvxBasePresentationAttribute and MvxPresentationAttributeAction:
// a view's presentation attribute (the platform derives activity/fragment/dialog kinds) and the show
// and close actions a presenter keeps for each attribute kind.
using System;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
        public Type ViewType { get; set; }

        public Type ViewModelType { get; set; }
    }

    public class MvxPresentationAttributeAction
    {
        /// <summary>
        /// Shows the view type for the request.
        /// </summary>
        public Action<Type, MvxBasePresentationAttribute, MvxViewModelRequest> ShowAction { get; set; }

        /// <summary>
        /// Closes the view model's view; false when there was none.
        /// </summary>
        public Func<IMvxViewModel, MvxBasePresentationAttribute, bool> CloseAction { get; set; }
    }
}
