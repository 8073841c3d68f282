/*
 * Goal inside a goal set: the constructor gives it a GuidComb id and an empty metadata list, so
 * callers set GoalSetId, type and texts.
 */
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Model
{
    public class Goal
    {
        public Goal()
        {
            GoalId = GuidComb.GenerateComb();
            MetaData = new List<MetaData>();
        }

        /// <summary>
        /// Nullable even though the constructor fills it, so it can still be cleared to null.
        /// </summary>
        public Guid? GoalId { get; set; }
        public Guid? GoalSetId { get; set; }
        public GoalType GoalType { get; set; }
        public string GoalText { get; set; }
        public string ReasonText { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
