/*
 * Abstract base for navigation bar items: a display name, an optional image name, a command to run
 * and flags for borders before and after the item. Subclasses must supply the label style and
 * border color, and can override the transparent background.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;
using XColor = CYRINO.Health.Core.Resources.XColor;

namespace CYRINO.Health.Core.ViewModels.Navigation
{
    public abstract class BaseNavigationItemViewModel : MvxNotifyPropertyChanged
    {
        private string _displayName;
        private string _imageName;

        /// <summary>
        /// The constructor goes through the notifying DisplayName setter, though no view is bound
        /// yet at that point.
        /// </summary>
        protected BaseNavigationItemViewModel(string displayName, ICommand command)
        {
            DisplayName = displayName;
            Command = command;
        }

        public abstract XStyle LabelStyle { get; }
        public abstract XColor BorderColor { get; }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        /// <summary>
        /// Virtual so subclasses can compute the image name, for example from selection state.
        /// </summary>
        public virtual string ImageName
        {
            get => _imageName;
            set => SetProperty(ref _imageName, value);
        }

        public virtual XColor BackgroundColor => AppRes.ColorGuide.Transparent;
        /// <summary>
        /// Plain auto-properties: assigning them raises no change notification.
        /// </summary>
        public ICommand Command { get; set; }
        public bool IsBorderBeforeVisible { get; set; }
        public bool IsBorderAfterVisible { get; set; }
    }
}
