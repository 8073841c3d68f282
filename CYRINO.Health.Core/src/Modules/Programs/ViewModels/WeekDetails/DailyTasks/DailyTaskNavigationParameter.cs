/*
 * Navigation parameter for a daily task, adding the session group, session content and session ids
 * to the program and status ids that the base class holds.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks
{
    public class DailyTaskNavigationParameter : ProgramsNavigationParameter
    {
        public Guid SessionGroupId { get; set; }
        public Guid SessionContentId { get; set; }
        public Guid SessionId { get; set; }

        /// <summary>
        /// Lets Json.NET create an empty instance and fill all three ids through their setters.
        /// </summary>
        [JsonConstructor]
        public DailyTaskNavigationParameter()
        {
            
        }

        public DailyTaskNavigationParameter(Guid programId, Guid userProgramStatusId, Guid sessionContentId, Guid sessionId, Guid sessionGroupId) : base(programId, userProgramStatusId)
        {
            SessionContentId = sessionContentId;
            SessionId = sessionId;
            SessionGroupId = sessionGroupId;
        }
    }
}
