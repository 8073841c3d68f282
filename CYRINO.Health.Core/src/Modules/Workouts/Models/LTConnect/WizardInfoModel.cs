/*
 * Collects the answers gathered by a setup wizard: profile name, age, optional workout frequency,
 * perceived AT value and a list of heart-rate zones. The constructor fills the zone list in
 * advance, so callers edit the existing entries rather than adding new ones.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class WizardInfoModel
    {
        public WizardInfoModel()
        {
            // Five zones are created in the order First to Fifth, with Bottom, Top and Name left
            // at their defaults (0, 0, null).
            Zones = new List<ZoneModel>
            {
                new ZoneModel{Type = ZoneType.First},
                new ZoneModel{Type = ZoneType.Second},
                new ZoneModel{Type = ZoneType.Third},
                new ZoneModel{Type = ZoneType.Fourth},
                new ZoneModel{Type = ZoneType.Fifth}
            };
        }

        public string ProfileName { get; set; }

        public int Age { get; set; }

        public WorkoutFrequency? Frequency { get; set; }

        public List<ZoneModel> Zones{ get; set; }

        public int PerceivedAT { get; set; }
    }
}
