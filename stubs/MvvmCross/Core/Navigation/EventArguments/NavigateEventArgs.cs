// Stands in for MvvmCross.Core.Navigation.EventArguments.NavigateEventArgs: what the navigation
// service's Before/After events carry. A Before handler may set Cancel.
using System;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Navigation.EventArguments
{
    public class NavigateEventArgs : EventArgs
    {
        public NavigateEventArgs(IMvxViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IMvxViewModel ViewModel { get; }

        public bool Cancel { get; set; }
    }
}
