/*
 * Copies a stored session group goal set row into a mutable model for use outside the database
 * layer.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class SessionGroupGoalSetModel
    {
        public Guid SessionGroupGoalSetId { get; set; }
        public Guid SessionGroupId { get; set; }
        public string SessionGoalCategory { get; set; }
        public bool IsRequired { get; set; }
        public string GoalText { get; set; }
        public string ReasonText { get; set; }

        public SessionGroupGoalSetModel(DBSessionGroupGoalSet dbGoalSet)
        {
            // A null row leaves every property at its default: empty ids, null text and IsRequired
            // false.
            if (dbGoalSet == null)
            {
                return;
            }

            SessionGroupGoalSetId = dbGoalSet.SessionGroupGoalSetId;
            SessionGroupId = dbGoalSet.SessionGroupId;
            SessionGoalCategory = dbGoalSet.SessionGoalCategory;
            IsRequired = dbGoalSet.IsRequired;
            GoalText = dbGoalSet.GoalText;
            ReasonText = dbGoalSet.ReasonText;
        }
    }
}
