/*
 * A user's cached program data: party id, optional plan user id, health-assessment flag,
 * recommendations and cache dates, plus program statuses that the constructor creates as an empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto
{
    public class User
    {
        public User()
        {
            ProgramStatus = new List<UserProgramStatus>();
        }

        public int PartyId { get; set; }
        public virtual int? MyPlanUserId { get; set; }
        public bool HasHealthAssessment { get; set; }
        /// <summary>
        /// Held as one string rather than a list, and nothing here parses it into ids.
        /// </summary>
        public string RecommendedProgramIds { get; set; }
        public DateTime? CacheLastSetDate { get; set; }
        public DateTime? CacheExpireDate { get; set; }

        public virtual ICollection<UserProgramStatus> ProgramStatus { get; set; }
    }
}
