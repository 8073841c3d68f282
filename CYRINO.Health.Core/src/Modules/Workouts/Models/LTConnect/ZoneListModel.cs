/*
 * Serializable wrapper that carries a list of zone models as one object. The list is stored by
 * reference.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ZoneListModel : SerializableModel
    {
        public ZoneListModel(List<ZoneModel> zones)
        {
            Zones = zones;
        }

        public List<ZoneModel> Zones { get; set; }
    }
}
