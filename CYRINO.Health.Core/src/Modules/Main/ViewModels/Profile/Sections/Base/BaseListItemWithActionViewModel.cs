/*
 * Adds an icon name, a button label and a click command to a list row, each raising change
 * notifications so that bound views update when a subclass replaces them.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base
{
    public abstract class BaseListItemWithActionViewModel : BaseListItemViewModel
    {
        private string _iconName;
        private string _buttonText;
        /// <summary>
        /// Starts as a command that does nothing, so a bound button has a non-null command until a
        /// subclass assigns its own.
        /// </summary>
        private ICommand _clickCommand = new AlbevanCommand(() => { });

        /// <summary>
        /// Each concrete row supplies its button's style; the titled row base gives a default that
        /// the header row replaces.
        /// </summary>
        public abstract XStyle ButtonStyle { get; }

        public string IconName
        {
            get
            {
                return _iconName;
            }

            set
            {
                SetProperty(ref _iconName, value);
            }
        }

        public string ButtonText
        {
            get
            {
                return _buttonText;
            }

            set
            {
                SetProperty(ref _buttonText, value);
            }
        }

        public ICommand ClickCommand
        {
            get
            {
                return _clickCommand;
            }

            set
            {
                SetProperty(ref _clickCommand, value);
            }
        }
    }
}
