/*
 * Base for list item view models: a settable Position, an IsEnabled flag that starts true and
 * raises change notification, and an empty overridable OnFinished hook.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
    public abstract class BaseListItemElementViewModel : MvxNotifyPropertyChanged
    {
        public int Position { get; set; }


        private bool _isEnabled = true;
        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        public virtual void OnFinished()
        {
        }
    }
}
