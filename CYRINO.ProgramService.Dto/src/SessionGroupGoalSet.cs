/*
 * A goal suggested for one session group, with category, goal and reason text and an optional
 * inactive date. Construction assigns a new identifier and a local-time CreatedDate.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class SessionGroupGoalSet : IAuditInfo
    {
        public SessionGroupGoalSet()
        {
            SessionGroupGoalSetId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid SessionGroupGoalSetId { get; set; }

        public Guid SessionGroupId { get; set; }

        public string SessionGoalCategory { get; set; }

        /// <summary>
        /// Plain bool, so a new instance reads false until it is set to true.
        /// </summary>
        public bool IsRequired { get; set; }

        public string GoalText { get; set; }

        public string ReasonText { get; set; }

        public DateTime? InactiveDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion
    }
}
