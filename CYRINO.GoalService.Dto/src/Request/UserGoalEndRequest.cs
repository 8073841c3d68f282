/*
 * Holds one optional end date, the only field this request carries.
 */
using System;

namespace CYRINO.GoalService.Dto.Request
{
    public class UserGoalEndRequest
    {
        public DateTimeOffset? EndDate { get; set; }
    }
}
