/*
 * Wraps a DeviceModel for binding in the training device list. Name, Address, Rssi and
 * DeviceStatus read and write straight through to the model, so the model is the only store of
 * these values. Setting DeviceStatus raises change notifications for itself and for the values
 * derived from it, then raises the static StatusChanged event. The Select command publishes this
 * instance over the messenger. IsSameDevice matches devices by name and address, not by reference.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices.Messages;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Devices
{
    [BottomNavigation(TabBarType.Training)]
    public class DeviceViewModel : MvxNotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Static, so one subscription hears status changes from every DeviceViewModel; the sender
        /// is the instance whose status changed.
        /// </summary>
        public static event EventHandler<MvxValueEventArgs<EventArgs>> StatusChanged;
        #endregion

        #region Private Variables
        private readonly IMvxMessenger _messenger;
        #endregion

        #region Properties

        public DeviceModel Device { get; }

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17f
        };

        public XStyle Caption2ActiveStyle { get; } = new XStyle 
        {
            Text = ColorSettings.PrimaryColor,
            Text_Pressed = ColorSettings.PrimaryColor,
            Text_Disabled = ColorSettings.PrimaryColor,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12f,
        };

        public string Name
        {
            get { return Device.Name; }
            set { Device.Name = value; RaisePropertyChanged(() => Name); }
        }

        public string Address
        {
            get { return Device.Address; }
            set { Device.Address = value; RaisePropertyChanged(() => Address); }
        }

        /// <summary>
        /// True only while the status is Connecting. It has no backing field, so its change
        /// notification comes only from the DeviceStatus setter.
        /// </summary>
        public bool IsPairing
        {
            get {
                return DeviceStatus == DeviceStatus.Connecting;
            }
        }

        public bool IsPaired
        {
            get {
                return DeviceStatus == DeviceStatus.Connected;
            }
        }

        public DeviceStatus DeviceStatus
        {
            get { return Device.Status; }
            // IsPaired, IsPairing and DeviceStatusDisplayName are computed from Device.Status, so
            // they need these extra notifications. The static event is raised last, once the model
            // already holds the new status.
            set { 
                Device.Status = value; 
				Logger.Error($"DeviceStatus {DeviceStatus}. IsPaired {IsPaired}");
				RaisePropertyChanged(() => DeviceStatus); 
				RaisePropertyChanged(() => DeviceStatusDisplayName);
                RaisePropertyChanged(()=> IsPaired); 
                RaisePropertyChanged(()=> IsPairing);

                StatusChanged.Raise(this, EventArgs.Empty);
            }
        }

        public int Rssi
        {
            get { return Device.Rssi; }
            set { Device.Rssi = value; }
        }

        /// <summary>
        /// Recomputed from the model on each read, so bindings refresh it only through the
        /// DeviceStatus setter.
        /// </summary>
        public string DeviceStatusDisplayName
        {
            get { return Device.Status.DisplayStatus(); }
        }
        #endregion

        #region Constructor
        public DeviceViewModel(IMvxMessenger messenger, DeviceModel device)
        {
            _messenger = messenger;
            if (messenger == null) throw new ArgumentNullException(nameof(messenger));
            if (device == null) throw new ArgumentNullException(nameof(device));

            // A blank or whitespace name is replaced in the caller's own model before it is
            // stored. As a result, two unnamed devices wrapped this way with the same address
            // compare as the same device.
            if (string.IsNullOrWhiteSpace(device.Name)) device.Name = "Unknown device";

            Device = device;
        }
        #endregion

        #region Commands

        public ICommand Select
        {
            // A new command is built on every read. Executing it publishes a message carrying this
            // instance, so a subscriber can act on the chosen device.
            get { return new MvxCommand(()=> 
               _messenger.Publish<DeviceViewModelSelectedMessage>(new DeviceViewModelSelectedMessage(this))
            );}
        }

        #endregion

        #region Methods
        /// <summary>
        /// Null gives false. Both Name and Address must match with ordinary string equality, which
        /// is case-sensitive, so "Band" and "band" count as different devices.
        /// </summary>
        public bool IsSameDevice(DeviceViewModel device)
        {
            if (device == null) return false;
            return Name == device.Name && Address == device.Address;
        }
        /// <summary>
        /// Same rule against a bare model. This side's name may already be the replacement name
        /// while the model's name is still blank, and then they do not match.
        /// </summary>
        public bool IsSameDevice(DeviceModel device)
        {
            if (device == null) return false;
            return Name == device.Name && Address == device.Address;
        }
        #endregion
    }
}
