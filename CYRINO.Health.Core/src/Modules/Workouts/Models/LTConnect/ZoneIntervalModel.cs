/*
 * Holds one segment of a zone workout: its zone type, sequence position, duration and description.
 * The second constructor fills these from a database segment row.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ZoneIntervalModel
    {
        public ZoneType ZoneType { get; set; }

        public int Sequence { get; set; }

        public int Duration { get; set; }

        public string Description { get; set; }

        public ZoneIntervalModel()
        {
        }

        public ZoneIntervalModel(DBZoneWorkoutSegment model)
        {
            // A null row leaves the model at its defaults: Sequence 0, Duration 0, Description
            // null and ZoneType at its default.
            if (model != null)
            {
                Sequence = model.Sequence;
                Duration = model.DurationValue;
                Description = model.Description;
                // The zone type is derived from the text "TargetType TargetValue" through
                // GetZoneTypeEnumByName.
                ZoneType = $"{model.TargetType} {model.TargetValue}".GetZoneTypeEnumByName();
            }
        }
    }
}
