/*
 * Identifies a goal-tracking entry and its date; both may be null.
 */
using System;

namespace CYRINO.ProgramService.Dto.Request
{
    public class UserGoalTrackingRequest
    {
        public Guid? GoalTrackingId { get; set; }

        public DateTime? TrackingDate { get; set; }
    }
}
