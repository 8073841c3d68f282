/*
 * Empty class that inherits MvvmCross property-change notification and adds no members.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public class AlbevanViewModelParameter : MvxNotifyPropertyChanged
    {
    }
}
