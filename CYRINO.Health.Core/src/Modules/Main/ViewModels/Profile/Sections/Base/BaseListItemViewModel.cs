/*
 * Root of the profile list row models: it holds one change-notifying text value and leaves the
 * visual style to each subclass.
 */
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base
{
    public abstract class BaseListItemViewModel : MvxNotifyPropertyChanged
    {
        private string _text;

        public abstract XStyle TextStyle { get; }

        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                // SetProperty raises PropertyChanged only when the new value differs, so bound
                // views refresh only on real changes.
                SetProperty(ref _text, value);
            }
        }
    }
}
