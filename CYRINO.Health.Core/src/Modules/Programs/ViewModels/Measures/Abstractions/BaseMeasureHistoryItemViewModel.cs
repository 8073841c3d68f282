/*
 * Abstract base for rows in a measurement history list; it holds a display name and raises change
 * notification whenever that name changes.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions
{
    public abstract class BaseMeasureHistoryItemViewModel : MvxNotifyPropertyChanged
    {
        private string _name;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
    }
}
