/*
 * Stores a logged-in member as a SQLite row and refreshes it from the network member profile.
 * Update overwrites the profile fields and replaces the user program list. UpdateUserTypes later
 * derives the package, access, B2B and active flags from whatever DbPackages holds. Coaching
 * status, local state, packages and programs attach through the shared PartyId, and the interface
 * properties expose those rows under their interface types. FavoriteClubId and
 * HealthAssessmentCompleted read DbLocalState, so relations must be loaded before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Extensions;
using CYRINO.Health.Core.Services.Membership;

using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBMember : IMember
    {
        public DBMember()
        {
        }

        /// <summary>
        /// Fills the row through Update; neither constructor sets PartyId.
        /// </summary>
        public DBMember(Entity.Net.Member netMember) : this()
        {
            Update(netMember);
        }

        /// <summary>
        /// Overwrites fields in place and returns the same instance. Last name, club id, join date,
        /// refresh date and the package-derived flags are left as they were.
        /// </summary>
        public DBMember Update(Entity.Net.Member netMember)
        {
            MemberFirstName = netMember.MemberDetails.FirstName;
            GuestVisitsInPeriod = netMember.MemberDetails.GuestPassBalance;
            MaxGuestVisitsInPeriod = netMember.MemberDetails.GuestPassTotal;
            MembershipLevel = netMember.MemberDetails.MembershipLevel;
            MembershipGroupName = netMember.MemberDetails.MembershipLevelGroupName;
            MyLTBucksBalance = netMember.MemberDetails.LtBucksBalance;
            MembershipId = netMember.MemberDetails.MemberId.ToString();
            ProfileToken = netMember.Token;
            NumberOfVisits = netMember.MemberDetails.ClubVisits;
            // Permissions are reset to this fixed pair on every update.
            UserPermissions = Enums.UserPermissions.Basic | Enums.UserPermissions.AllowCoachingProfile;
            // Programs and the assessment flag are cleared first, so a profile without
            // personalization data leaves no programs and no assessment.
            DbUserPrograms = new List<DBUserProgram>();
            HasHealthAssessment = false;

            // Only the first program set is used; a null Personalization or UserPrograms gives
            // null here instead of throwing.
            var lastUserPrograms = netMember.Personalization?.UserPrograms?.FirstOrDefault();
            if (lastUserPrograms != null)
            {
                HasHealthAssessment = lastUserPrograms.HasHealthAssessment;
                // Program rows take the party id from the network member.
                DbUserPrograms = lastUserPrograms.Programs.Select(p => new DBUserProgram(p, netMember.PartyId)).ToList();
                UserProgramsModifiedDate = lastUserPrograms.ModifiedDate;
            }

            return this;
        }

        //---------------------------------------------IMember-----------------------------------------//

        [Column("party_id_int"), PrimaryKey, ForeignKey(typeof(DBMemberLocalState))]
        public int PartyId { get; set; }

        [Column("membership_id"), ForeignKey(typeof(DBCoachingStatus))]
        public string MembershipId { get; set; }

        [Column("token")]
        public string ProfileToken { get; set; }

        [Column("first_name")]
        public string MemberFirstName { get; set; }

        [Column("last_name")]
        public string MemberLastName { get; set; }

        [Column("membership_level")]
        public string MembershipLevel { get; set; }

        [Column("membership_group_name")]
        public string MembershipGroupName { get; set; }

        [Column("clubid")]
        public int MemberClubId { get; set; }

        /// <summary>
        /// A locally chosen club wins over the home club: a local value of 12 gives 12, while a
        /// null local value with MemberClubId 4 gives 4.
        /// </summary>
        [Ignore]
        public int FavoriteClubId => LocalState.FavoriteClubId ?? MemberClubId;

        [Column("member_join_date")]
        public string MemberJoinDate { get; set; }

        [Column("myltbucks_balance")]
        public int MyLTBucksBalance { get; set; }

        [Column("number_of_visits")]
        public int NumberOfVisits { get; set; }

        public int MemberDayCount { get; set; }

        [Column("refresh_date")]
        public DateTime RefreshDate { get; set; }

        [Column("max_guest_visits")]
        public int MaxGuestVisitsInPeriod { get; set; }

        [Column("used_guest_visits")]
        public int GuestVisitsInPeriod { get; set; }

        [Column("guest_visitsPeriod")]
        public string GuestVisitPeriodName { get; set; }

        [Column("is_B2B_Member")]
        public bool IsB2BMember { get; set; }

        public UserPermissions UserPermissions { get; set; }

        public bool IsAccessMember { get; set; }

        public bool IsActive { get; set; }

        public bool IsPackageMember { get; set; }

        [OneToOne("PartyId", CascadeOperations = CascadeOperation.All)]
        public DBCoachingStatus DbCoachingStatus { get; set; }

        public ICoachingStatus CoachingStatus => DbCoachingStatus;

        [OneToOne("PartyId", CascadeOperations = CascadeOperation.All)]
        public DBMemberLocalState DbLocalState { get; set; }

        public IMemberLocalState LocalState => DbLocalState;

        [OneToMany("PartyId")]
        public List<DBPackage> DbPackages { get; set; }

        /// <summary>
        /// Builds a new list on each read; changes to it do not reach DbPackages.
        /// </summary>
        public List<IPackage> Packages
            => DbPackages.Cast<IPackage>().ToList();

        [OneToMany("PartyId")]
        public List<DBUserProgram> DbUserPrograms { get; set; }

        public List<IUserProgram> UserPrograms
            => DbUserPrograms.Cast<IUserProgram>().ToList();

        public bool HasHealthAssessment { get; set; }

        /// <summary>
        /// True when the server reported an assessment or the local activity flags mark one
        /// completed.
        /// </summary>
        [Ignore]
        public bool HealthAssessmentCompleted => HasHealthAssessment || DbLocalState.ActivityStates
            .HasFlag(MemberActivityState.HealthAssessmentCompleted);

        public DateTime UserProgramsModifiedDate { get; set; }

        /// <summary>
        /// Works out the member type from the stored packages and does nothing when packages are
        /// not loaded. The package and access flags are worked out again from scratch on each
        /// call.
        /// </summary>
        public void UpdateUserTypes()
        {
            if (DbPackages == null)
            {
                return;
            }

            // Counts every stored B2B package, active or not.
            IsB2BMember = DbPackages.Any(p => p.Category == PackageCategory.B2B);
            // Deferred query, evaluated again by each Any call below.
            var activePackages = DbPackages.Where(p => p.IsActive());
            IsPackageMember = false;
            IsAccessMember = false;

            // Branches are tried in order and the first match wins. A day pass with any non-access
            // package, even an inactive one, makes a package member only; a day pass with an
            // active club access package sets both flags, e.g. {DayPass, active ClubAccess}.
            if (DbPackages.Any(p => p.Category == PackageCategory.DayPass)
                && DbPackages.Any(p => p.Category == PackageCategory.ClubNonAccess))
            {
                IsPackageMember = true;
            }
            else if (DbPackages.Any(p => p.Category == PackageCategory.DayPass)
                     && activePackages.Any(p => p.Category == PackageCategory.ClubAccess))
            {
                IsPackageMember = true;
                IsAccessMember = true;
            }
            else if (activePackages.Any(p => p.Category == PackageCategory.ClubAccess))
            {
                IsAccessMember = true;
            }
            else if (!IsB2BMember
                     && activePackages.Any(p => p.Category == PackageCategory.ClubNonAccess))
            {
                // An active non-access package gives access only to non-B2B members.
                IsAccessMember = true;
            }

            // E.g. a B2B member whose only other package is an inactive ClubAccess gets both flags
            // false but IsActive true.
            IsActive = IsPackageMember || IsAccessMember || IsB2BMember;
        }
    }
}
