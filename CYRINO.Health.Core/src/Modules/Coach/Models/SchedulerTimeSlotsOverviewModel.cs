/*
 * Holds one calendar day's time slots; the day counts as available while its slot list has at
 * least one entry.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class SchedulerTimeSlotsOverviewModel
    {
		public DateTime TargetDate { get; set; }

        public List<SchedulerTimeSlotModel> TimeSlots { get; set; }

        public SchedulerTimeSlotsOverviewModel(DateTime targetDate, List<SchedulerTimeSlotModel> slots)
        {
            TargetDate = targetDate;
            TimeSlots = slots;
        }

        public bool HasAvailableTimeSlots => TimeSlots.Count > 0;
    }
}
