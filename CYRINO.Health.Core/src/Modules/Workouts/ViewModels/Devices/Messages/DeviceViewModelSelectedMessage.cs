/*
 * Messenger message whose sender and Model are the same device row; ExternalDevicesPairViewModel
 * treats it as a tap.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices.Messages
{
    public class DeviceViewModelSelectedMessage : MvxMessage
    {
        public DeviceViewModel Model { get; private set; }
        public DeviceViewModelSelectedMessage(DeviceViewModel sender) : base(sender)
        {
            Model = sender;
        }
    }
}
