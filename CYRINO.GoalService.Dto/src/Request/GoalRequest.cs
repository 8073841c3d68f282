/*
 * Incoming goal payload that mirrors Goal, except that GoalId is a non-nullable Guid. The
 * constructor supplies a GuidComb id and an empty metadata list, so a request built without an id
 * still carries one.
 */
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Model;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Request
{
    public class GoalRequest
    {
        public GoalRequest()
        {
            GoalId = GuidComb.GenerateComb();
            MetaData = new List<MetaData>();
        }

        public Guid GoalId { get; set; }
        public Guid? GoalSetId { get; set; }
        public GoalType GoalType { get; set; }
        public string GoalText { get; set; }
        public string ReasonText { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
