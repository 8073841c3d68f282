/*
 * Named, categorised group of goals for one TargetSystem; each new instance gets a GuidComb id,
 * OrderBy of 0, and empty Goals and MetaData lists.
 */
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Model
{
    public class GoalSet
    {
        public GoalSet()
        {
            GoalSetId = GuidComb.GenerateComb();
            // Starts at zero rather than null, although OrderBy is nullable.
            OrderBy = 0;
        }

        public Guid? GoalSetId { get; set; }
        public TargetSystem TargetSystem { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public int? OrderBy { get; set; }
        public ICollection<Goal> Goals { get; set; } = new List<Goal>();
        public ICollection<MetaData> MetaData { get; set; } = new List<MetaData>();
    }
}
