/*
 * Holds one optional start date, the only field this request carries.
 */
using System;

namespace CYRINO.GoalService.Dto.Request
{
    public class UserGoalStartRequest
    {
        public DateTimeOffset? StartDate { get; set; }
    }
}
