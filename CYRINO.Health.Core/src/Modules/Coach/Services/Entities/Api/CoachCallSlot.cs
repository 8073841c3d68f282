/*
 * Slot record that both slot reads deserialize from the server's list. "start" and "end" map to
 * StratTime and EndTime, and Member, when present, holds a member id and identities.
 * IsValidForMember returns true only when no Member is attached.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Entity.Net.Edge;

using CYRINO.Health.Core.Entity.Net;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class CoachCallSlot 
    {
        public string Id { get; set; }

        [JsonProperty("start")]
        public DateTimeOffset StratTime { get; set; }

        [JsonProperty("end")]
        public DateTimeOffset EndTime { get; set; }

        public string UpcCode { get; set; }

        public MemberRecord Member { get; set; }

        public bool IsValidForMember(string memberId)
        {
            if (Member == null)
            {
                return true;
            }
            return false;
        }

        public class MemberRecord
        {
            public string Id { get; set; }
            public List<EdgeIdentity> Identities { get; set; }
        }
    }
}
