/*
 * SQLite row for one scheduler registration, keyed by EventRegistrationId, holding its event,
 * member, reservation status, start and end times, and an ExpiredAt time.
 */
using System;
using CYRINO.Mobile.Util;
using SQLite;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Db
{
    public class DBCoachSchedulerRegistrationInfo
    {
        [PrimaryKey]
        public string EventRegistrationId { get; set; }
        public string EventId { get; set; }
        public CoachSchedulerReservationStatus Status { get; set; }
        public string MemberId { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public DateTime ExpiredAt { get; set; }
    }
}
