/*
 * A goal suggested at program level, with category, goal and reason text and an optional inactive
 * date. Construction assigns a new identifier and a local-time CreatedDate.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class ProgramGoalSet : IAuditInfo
    {
        public ProgramGoalSet()
        {
            ProgramGoalSetId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid ProgramGoalSetId { get; set; }

        public Guid ProgramId { get; set; }

        public string ProgramGoalCategory { get; set; }

        /// <summary>
        /// Nullable here, unlike the plain bool IsRequired on SessionGroupGoalSet, so null must be
        /// handled separately from false.
        /// </summary>
        public bool? IsRequired { get; set; }

        public string GoalText { get; set; }

        public string ReasonText { get; set; }

        public DateTime? InactiveDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion
    }
}
