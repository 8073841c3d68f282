/*
 * Holds a challenge's registration and transfer date windows and its allowed challenge types. The
 * constructor creates the type list, so a new instance can be added to without a null check. Every
 * window bound is nullable, so either end of a window may be left open.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto
{
    public class ChallengeConfig
    {
        public ChallengeConfig()
        {
            ChallengeConfigChallengeTypes = new List<ChallengeType>();
        }

        public Guid ChallengeConfigId { get; set; }
        public DateTimeOffset? RegistrationStartDate { get; set; }
        public DateTimeOffset? RegistrationEndDate { get; set; }
        public DateTimeOffset? TransferStartDate { get; set; }
        public DateTimeOffset? TransferEndDate { get; set; }

        public virtual ICollection<ChallengeType> ChallengeConfigChallengeTypes { get; set; }
    }
}
