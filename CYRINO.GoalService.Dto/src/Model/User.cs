/*
 * A party id with its user goals; the constructor starts the list empty rather than null.
 */
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Model
{
    public class User
    {
        public User()
        {
            UserGoals = new List<UserGoal>();
        }

        public int PartyId { get; set; }
        public ICollection<UserGoal> UserGoals { get; set; }
    }
}
