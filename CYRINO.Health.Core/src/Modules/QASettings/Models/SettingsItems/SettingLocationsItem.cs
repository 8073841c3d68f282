/*
 * Switch row that turns on mock locations and widens the club search distance.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.QASettings.Services;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingLocationsItem : BaseSwitchSettingItem
    {
        private bool _value;
        public SettingLocationsItem()
        {
            Name = "Mock Locations";
            Value = Core.QASettings.IsMockLocationsOn;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                // The distance is 99 when mocking is on and 25 otherwise. Since the constructor
                // goes through this setter, building the row also resets the distance to match the
                // stored flag.
                AppSettings.MaxDistanceForClub = value ? 99 : 25;
                Core.QASettings.IsMockLocationsOn = value;
                SetProperty(ref _value, value);
            }
        }
    }
}
