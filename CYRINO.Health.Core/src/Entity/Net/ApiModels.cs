/*
 * Plain data shapes for JSON responses about clubs, members, packages, programs and user identity,
 * with property names matching the payload keys as written. Apart from InterestHeader's equality
 * check they carry no logic. A Member nests MemberDetails (which holds its Package list),
 * CoachingStatus and Personalization, and Personalization holds an array of UserPrograms, each
 * listing per-program progress. Package.Category is the only property with a converter; every
 * other enum and date uses default handling.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Converters;
using CYRINO.Health.Core.Enums;
using ProgramEnums = CYRINO.ProgramService.Dto.UserProgramStatus;

namespace CYRINO.Health.Core.Entity.Net
{
    /// <summary>
    /// Base for responses that report problems through a nested ResponseStatus object; the property
    /// stays null when the payload has none.
    /// </summary>
    public class BaseResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class ResponseStatus
    {
        public string ErrorCode { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }
    }

    public class BaseEntity
    {
        public int Id { get; set; }
    }

    public class LifeCafeLocations
    {
        public string base_url { get; set; }
        public string login_path { get; set; }
        public string login_partner { get; set; }
        public string deeplink_param { get; set; }
        public string deeplink_value { get; set; }
        /// <summary>
        /// Initialized empty so a payload that omits clubs still gives a list to enumerate instead
        /// of null.
        /// </summary>
        public List<CafeLocation> clubs { get; set; } = new List<CafeLocation>();
    }

    public class CafeLocation
    {
        public int club_id { get; set; }
        public string club_slug { get; set; }
        public bool active { get; set; }
    }

    public class Club
    {
        public int id { get; set; }
        public string brandname { get; set; }
        public string marketingname { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string phone { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public bool active { get; set; }
        /// <summary>
        /// Kept as raw text; nothing here parses or validates the activation date.
        /// </summary>
        public string activatedate { get; set; }
        public string website { get; set; }
    }

    public class Employee
    {
        public string id { get; set; }
        public UserName name { get; set; }
    }

    /// <summary>
    /// Compares headers by the content of the wrapped Interest instead of by reference.
    /// </summary>
    public class InterestHeader : IEquatable<InterestHeader>
    {
        public Interest interest { get; set; }

        public bool Equals(InterestHeader other)
        {
            // If either side has no interest the headers are unequal, so a header with a null
            // interest is not equal even to itself.
            if (interest == null || other.interest == null)
            {
                return false;
            }

            // All three fields must match, using ordinal, case-sensitive string comparison.
            // Example: ids 5 and 5 with the same short text but long texts differing only in case
            // give false.
            return interest.id == other.interest.id
            && interest.short_desc == other.interest.short_desc
            && interest.long_desc == other.interest.long_desc;
        }
    }

    public class Interest
    {
        public int id { get; set; }
        public string short_desc { get; set; }
        public string long_desc { get; set; }
    }

    /// <summary>
    /// Aggregate for one member: the identifiers sit at the top level, and the detail, coaching and
    /// personalization blocks each stay null when the payload omits them.
    /// </summary>
    public class Member
    {
        public int PartyId { get; set; }
        public string Token { get; set; }

        public MemberDetails MemberDetails { get; set; }

        public CoachingStatus CoachingStatus { get; set; }

        public Personalization Personalization { get; set; }
    }

    public class Personalization
    {
        public UserPrograms[] UserPrograms { get; set; }
    }

    public class MemberDetails
    {
        public bool IsB2BMember { get; set; }
        public bool IsAccessMember { get; set; }
        public bool IsActiveMember { get; set; }
        public string FirstName { get; set; }
        public int LtBucksBalance { get; set; }
        public int ClubVisits { get; set; }
        public int GuestPassBalance { get; set; }
        public int GuestPassTotal { get; set; }
        public int MembershipId { get; set; }
        public int MemberId { get; set; }
        public string MembershipLevel { get; set; }
        public string MembershipLevelGroupName { get; set; }

        /// <summary>
        /// The member's Package entries; there is no initializer, so this is null when the key is
        /// absent.
        /// </summary>
        public List<Package> ResourceKeys { get; set; }
    }

    public class CoachingStatus
    {
        public bool CoachingEnabled { get; set; }
        public int SessionsPurchased { get; set; }
        public int SessionsAvailable { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string StatusMessage { get; set; }
    }

    public class Package
    {
        public string AcquisitionId { get; set; }

        public string Identifier { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ThruDate { get; set; }

        public int UsageCount { get; set; }

        public int UsageLimit { get; set; }

        public string AcquisitionType { get; set; }

        public string OwnerType { get; set; }

        /// <summary>
        /// Category is written as the enum member's name rather than its number, and that name is
        /// accepted when reading.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PackageCategory Category { get; set; }
    }

    public class UserPrograms
    {
        public bool HasHealthAssessment { get; set; }

        public DateTime ModifiedDate { get; set; }

        public List<UserProgram> Programs { get; set; }
    }


    public class UserProgram
    {
        public Guid ProgramId { get; set; }
        public Guid UserProgramStatusId { get; set; }
        /// <summary>
        /// Uses the enum from the aliased program-service namespace with default enum handling,
        /// unlike Package.Category.
        /// </summary>
        public ProgramEnums.UserProgramStates Status { get; set; }
        public int PercentComplete { get; set; }
    }

    /// <summary>
    /// All personal fields, birth_day included, stay strings with no parsing or validation here.
    /// </summary>
    public class PingInfo
    {
        public int party_id { get; set; }
        public bool is_organisation { get; set; }
        public string first_name { get; set; }
        public string middle_name { get; set; }
        public string last_name { get; set; }
        public string name_prefix { get; set; }
        public string name_suffix { get; set; }
        public string gender_type { get; set; }
        public string birth_day { get; set; }
        public string type { get; set; }
        public string par { get; set; }
        public string xsi { get; set; }
    }
}
