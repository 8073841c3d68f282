using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu
{
    /// <summary>
    /// Slide menu header with the member's first name and profile photo.
    /// </summary>
    public class NavigationMemberViewModel : BaseNavigationItemViewModel
    {
        private string _imagePath;

        public NavigationMemberViewModel(string memberFirstName, ICommand command)
        {
            DisplayName = memberFirstName;
            Command = command;
        }

        public ICommand Command { get; }

        public string ImagePath
        {
            get { return _imagePath; }
            set { SetProperty(ref _imagePath, value); }
        }
    }
}
