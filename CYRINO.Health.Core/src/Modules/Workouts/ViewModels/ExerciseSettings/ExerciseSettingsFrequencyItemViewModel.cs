/*
 * Bindable row for one frequency choice: Value holds the interval number, Name its display text
 * and IsSelected its check state, with Name and IsSelected raising change notification and Value
 * not. The Select command changes no state itself; it publishes a selection message through the
 * messenger given to the constructor, and whichever view model subscribes decides what is
 * selected.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    public class ExerciseSettingsFrequencyItemViewModel : MvxNotifyPropertyChanged
    {
        #region Publics

        public int Value { get; set; }

        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }

        }

        public ICommand Select { get; set; }

        #endregion

        #region Construct

        public ExerciseSettingsFrequencyItemViewModel(IMvxMessenger messenger)
        {
            Select = new AlbevanCommand(() => messenger.Publish(new ExerciseSettingsFrequencyItemSelectedMessage(this)));
        }

        #endregion
    }
}
