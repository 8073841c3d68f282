/*
 * Local SQLite row holding one party's coaching status, keyed by party id so DBMember can load it
 * as a one-to-one child through its PartyId mapping; the second constructor copies the network
 * coaching fields into a new row.
 */
using CYRINO.Health.Core.Services.Membership;

using SQLite;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBCoachingStatus : ICoachingStatus
    {
        public DBCoachingStatus()
        {
        }

        /// <summary>
        /// Copies every network field and the given party id, but leaves UpdatedDate at its default
        /// value.
        /// </summary>
        public DBCoachingStatus(Entity.Net.CoachingStatus coaching, int partyId)
        {
            PartyId = partyId;

            CoachingEnabled = coaching.CoachingEnabled;
            SessionsPurchased = coaching.SessionsPurchased;
            SessionsAvailable = coaching.SessionsAvailable;
            Phone = coaching.Phone;
            Email = coaching.Email;
            StatusMessage = coaching.StatusMessage;
        }

        [PrimaryKey]
        public int PartyId { get; set; }

        public bool CoachingEnabled { get; set; }

        public int SessionsPurchased { get; set; }

        public int SessionsAvailable { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string StatusMessage { get; set; }

        public System.DateTime UpdatedDate { get; set; }
    }
}
