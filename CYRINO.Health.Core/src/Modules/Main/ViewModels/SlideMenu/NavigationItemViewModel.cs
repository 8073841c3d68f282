/*
 * Holds a slide menu entry's label, tap command and look, all fixed when constructed; only
 * displayName and command are required, and the image, smaller size and divider line default to
 * none, false and false.
 */
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu
{
    /// <summary>
    /// Slide menu entry that runs its command when tapped.
    /// </summary>
    public class NavigationItemViewModel : BaseNavigationItemViewModel
    {
        public NavigationItemViewModel(string displayName, ICommand command, string imageName = null, bool isSmaller = false, bool displayLine = false)
        {
            DisplayName = displayName;
            Command = command;
            ImageName = imageName;
            IsSmaller = isSmaller;
            DisplayLine = displayLine;
        }

        public ICommand Command { get; }

        public string ImageName { get; }

        public bool IsSmaller { get; }

        public bool DisplayLine { get; }
    }
}
