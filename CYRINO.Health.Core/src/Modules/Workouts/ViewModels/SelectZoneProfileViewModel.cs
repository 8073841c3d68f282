/*
 * Holds the metabolic zone profile chosen on a training screen for binding. ZoneName shows either
 * the chosen name or an instruction prompt, and IsSelected tells whether a real name is set.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    [BottomNavigation(TabBarType.Training)]
    public class SelectZoneProfileViewModel : MvxNotifyPropertyChanged
    {
        private string _zoneName;

        public string ZoneName
        {
            get
            {
                if (string.IsNullOrEmpty(_zoneName))
                {
                    return AppRes.Strings.SelectMetabolicProfileInstruction;
                }
                return _zoneName;
            }
            set
            {
                _zoneName = value;
                // IsSelected is computed from the same field, so its change is raised here too.
                // Without this, bound views would keep a stale selection state after ZoneName is
                // set or cleared to null or empty.
                RaisePropertyChanged(() => ZoneName);
                RaisePropertyChanged(()=> IsSelected);
            }
        }

        public bool IsSelected
        {
            get
            {
                return !string.IsNullOrEmpty(_zoneName);

            }
        }


    }
}
