// Stands in for MvvmCross.Core.ViewModels.MvxViewForAttribute: names the view model a view shows.
using System;

namespace MvvmCross.Core.ViewModels
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxViewForAttribute : Attribute
    {
        public MvxViewForAttribute(Type viewModel)
        {
            ViewModel = viewModel;
        }

        public Type ViewModel { get; set; }
    }
}
