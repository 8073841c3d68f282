/*
 * Outgoing party with its user goals; the constructor creates the list empty.
 */
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Response
{
    public class UserResponse
    {
        public UserResponse()
        {
            UserGoals = new List<UserGoalResponse>();
        }

        public int PartyId { get; set; }
        public ICollection<UserGoalResponse> UserGoals { get; set; }
    }
}
