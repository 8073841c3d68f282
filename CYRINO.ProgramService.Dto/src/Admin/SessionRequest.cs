/*
 * Carries a session's name, description, duration, optional goal-tracking flag, order and inactive
 * date.
 */
using System;

namespace CYRINO.ProgramService.Dto.Admin
{

    public class SessionRequest
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Not nullable, so an unset duration reads as Seconds with a value of zero.
        /// </summary>
        public DurationInterval DurationInterval { get; set; }

        public int DurationValue { get; set; }

        public bool? TrackGoals { get; set; }

        public int? OrderBy { get; set; }

        public DateTime? InactiveDate { get; set; }
    }
}
