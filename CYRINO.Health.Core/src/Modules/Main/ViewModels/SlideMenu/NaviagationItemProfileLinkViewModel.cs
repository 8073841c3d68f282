using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu
{
    /// <summary>
    /// Slide menu link to the member's profile.
    /// </summary>
    public class NaviagationItemProfileLinkViewModel : NavigationItemViewModel
    {
        public NaviagationItemProfileLinkViewModel(string displayName, ICommand command) : base(displayName, command)
        {
        }
    }
}
