/*
 * A user record with identifiers, names, a nested UserClub, roles and guest-visit counters, bound
 * to snake_case keys by name. Dates such as last_accessed and date_of_birth stay strings, so
 * nothing here parses or validates them.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net
{
    public class UserClub
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string city { get; set; }
        public string zip { get; set; }
        public bool active { get; set; }
        public string phone { get; set; }
        public string website { get; set; }
        /// <summary>
        /// Coordinates are doubles and read as 0 when absent.
        /// </summary>
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    public class User
    {
        public int id { get; set; }
        public int party_id { get; set; }
        public int member_id { get; set; }
        public int emploee_id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public UserClub Club { get; set; }
        public string last_accessed { get; set; }
        public bool has_supplements { get; set; }
        public bool has_logged_supplements { get; set; }
        public string email { get; set; }
        public string date_of_birth { get; set; }
        /// <summary>
        /// Has no initializer, so it is null when the key is absent, unlike
        /// LifeCafeLocations.clubs.
        /// </summary>
        public List<Role> roles { get; set; }
        /// <summary>
        /// Counts are stored as sent, and nothing keeps GuestVisitsInPeriod within the maximum.
        /// Readers compute what remains: a maximum of 4 with 1 used leaves 3.
        /// </summary>
        public int MaxGuestVisitsInPeriod { get; set; }
        public int GuestVisitsInPeriod { get; set; }
        public string GuestVisitPeriodName { get; set; }
        public int MembershipTypeId { get; set; }
        public int MembershipCheckInGroupId { get; set; }
        public bool isB2BMember { get; set; }
    }
}
