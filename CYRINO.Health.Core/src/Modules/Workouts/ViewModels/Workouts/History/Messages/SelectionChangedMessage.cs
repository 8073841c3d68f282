/*
 * Signals a selection change; the history view model then re-raises its edit-mode properties.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History.Messages
{
    public class SelectionChangedMessage : MvxMessage
    {
        public SelectionChangedMessage(object sender) : base(sender)
        {
        }
    }
}
