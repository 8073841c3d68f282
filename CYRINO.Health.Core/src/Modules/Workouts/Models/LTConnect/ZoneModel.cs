using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    /// <summary>
    /// A personal heart-rate zone, with Bottom and Top in bpm.
    /// </summary>
    public class ZoneModel
    {
        public ZoneType Type { get; set; }

        public int Bottom { get; set; }

        public int Top { get; set; }

        public string Name { get; set; }

        public ZoneModel()
        {
        }

        public ZoneModel(ProfileZone zone)
        {
            Name = zone.Name;
            Top = zone.HeartRate.Max;
            Bottom = zone.HeartRate.Min;
            // Type is parsed from the zone's name, so the name must be recognisable to
            // GetZoneTypeEnumByName.
            Type = Name.GetZoneTypeEnumByName();
        }

    }
}
