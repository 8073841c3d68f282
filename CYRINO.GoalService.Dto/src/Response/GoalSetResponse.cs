/*
 * Outgoing goal set with nested GoalResponse items; the constructor creates both lists empty.
 * GoalSetId is a non-nullable Guid with no generated value, so it keeps its default until
 * assigned. There is no OrderBy.
 */
using System;
using System.Collections.Generic;
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Model;

namespace CYRINO.GoalService.Dto.Response
{
    public class GoalSetResponse
    {
        public GoalSetResponse()
        {
            Goals = new List<GoalResponse>();
            MetaData = new List<MetaData>();
        }

        public Guid GoalSetId { get; set; }
        public TargetSystem TargetSystem { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public ICollection<GoalResponse> Goals { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
