// Stands in for MvvmCross.Core.ViewModels.IMvxNotifyPropertyChanged.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        bool ShouldAlwaysRaiseInpcOnUserInterfaceThread();

        void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value);

        void RaisePropertyChanged<T>(Expression<Func<T>> property);

        void RaisePropertyChanged(string whichProperty);
    }
}
