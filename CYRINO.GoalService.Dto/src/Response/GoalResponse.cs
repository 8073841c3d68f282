/*
 * Outgoing view of a goal with the same fields as Goal. Unlike Goal and GoalRequest, its
 * constructor leaves GoalId null and only creates an empty metadata list.
 */
using System;
using System.Collections.Generic;
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Model;

namespace CYRINO.GoalService.Dto.Response
{
    public class GoalResponse
    {
        public GoalResponse()
        {
            MetaData = new List<MetaData>();
        }

        public Guid? GoalId { get; set; }
        public Guid? GoalSetId { get; set; }
        public GoalType GoalType { get; set; }
        public string GoalText { get; set; }
        public string ReasonText { get; set; }
        public ICollection<MetaData> MetaData { get; set;}
    }
}
