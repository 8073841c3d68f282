/*
 * A bindable list row for an external device. Its displayed name gets a "Pairing: " prefix while
 * pairing is in progress.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class ExternalDeviceItemViewModel : MvxNotifyPropertyChanged
    {
        private string _deviceName;
        private bool _isPairing;
        public string DeviceName
        {
            get
            {
                // For example, a device named "HR Strap" reads "Pairing: HR Strap" while IsPairing
                // is true; the stored name itself never changes.
                return _isPairing ? $"Pairing: {_deviceName}" : _deviceName;
            }
            set
            {
                _deviceName = value;
                RaisePropertyChanged(() => DeviceName);
            }
        }
        public virtual bool IsPairing
        {
            get
            {
                return _isPairing;
            }
            set
            {
                _isPairing = value;
                RaisePropertyChanged(() => IsPairing);
                // DeviceName depends on the pairing flag, so it is notified here too; an override
                // of IsPairing that bypasses this setter would leave the displayed name stale.
                RaisePropertyChanged(() => DeviceName);
            }
        }
    }
}
