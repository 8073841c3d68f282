/*
 * Incoming goal set payload with nested GoalRequest items. The constructor sets a GuidComb id and
 * empty MetaData, but unlike GoalSet it leaves Goals null, so code reading Goals has to handle
 * null.
 */
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Model;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Request
{
    public class GoalSetRequest
    {
        public GoalSetRequest()
        {
            GoalSetId = GuidComb.GenerateComb();
            MetaData = new List<MetaData>();
        }

        public Guid? GoalSetId { get; set; }
        public TargetSystem TargetSystem { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public ICollection<GoalRequest> Goals { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
