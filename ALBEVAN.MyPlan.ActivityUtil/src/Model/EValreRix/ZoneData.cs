/*
 * Describes one named zone as min and max ranges for heart rate, workload, incline, calories and
 * estimated calories. The first three ranges come with unit strings, and Values holds heart rate
 * and fat percentage points.
 */
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class ZoneData
    {
        public string Name { get; set; }

        public ZoneDataRange HeartRate { get; set; }

        public string HeartRateUnit { get; set; }

        public ZoneDataRange WorkLoad { get; set; }

        public string WorkLoadUnit { get; set; }

        public ZoneDataRange Incline { get; set; }

        public string InclineUnit { get; set; }

        public ZoneDataPoint[] Values { get; set; }
        public ZoneDataRange Calories { get; set; }
        public ZoneDataRange EstimatedCalories { get; set; }
    }
}
