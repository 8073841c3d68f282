/*
 * Per-zone statistics from a session: a zone label, a heart-rate range, the share of samples in
 * the range, and the time spent in it, held as a DateTime built from ticks.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ZoneStatsModel
    {

        public ZoneType ZoneType { get; set; }

        public int StartRange { get; set; }

        public int EndRange { get; set; }

        public string Lable { get; set; }

        public DateTime TotalTime { get; set; }

        public float Percentage { get; set; }

        public ZoneStatsModel()
        {
        }
    }
}
