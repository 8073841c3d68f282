/*
 * Adds a message counter to the plain slide menu entry. Whether the counter shows and its image
 * are fixed at construction, while MessageCount may change later and goes through SetProperty so a
 * bound counter can follow it.
 */
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu
{
    /// <summary>
    /// Slide menu entry for messages, with the unread count shown on a counter image.
    /// </summary>
    public class NavigationItemMessageViewModel : NavigationItemViewModel
    {
        private int _messageCount;

        public NavigationItemMessageViewModel(string displayName, ICommand command, string imageName, bool isSmaller, bool displayLine, bool isCounterVisible, string counterImageName)
            : base(displayName, command, imageName, isSmaller, displayLine)
        {
            IsCounterVisible = isCounterVisible;
            CounterImageName = counterImageName;
        }

        public bool IsCounterVisible { get; }

        public string CounterImageName { get; }

        public int MessageCount
        {
            get { return _messageCount; }
            set { SetProperty(ref _messageCount, value); }
        }
    }
}
