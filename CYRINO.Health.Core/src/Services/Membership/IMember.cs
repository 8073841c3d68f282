/*
 * Profile of a member: identity, club and visit figures, guest limits, permissions and status
 * flags. It also links to coaching status, local state, packages and user programs. Every property
 * is get-only, so a member cannot be changed through this interface.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface IMember
    {
        string MembershipId { get; }

        string MemberFirstName { get; }
        string MemberLastName { get; }

        string MembershipGroupName { get; }

        int FavoriteClubId { get; }
        int MyLTBucksBalance { get; }

        int NumberOfVisits { get; }
        int MemberDayCount { get; }
        DateTime RefreshDate { get; }

        int MaxGuestVisitsInPeriod { get; }

        int GuestVisitsInPeriod { get; }

        /// <summary>
        /// ICoachingStatus, IMemberLocalState, IPackage and IMemberEvent each carry their own
        /// PartyId as well.
        /// </summary>
        int PartyId { get; }

        bool IsB2BMember { get; }

        string ProfileToken { get; }

        UserPermissions UserPermissions { get; }

        bool IsAccessMember { get; }

        bool IsActive { get; }

        bool IsPackageMember { get; }

        ICoachingStatus CoachingStatus { get; }

        IMemberLocalState LocalState { get; }

        List<IPackage> Packages { get; }

        List<IUserProgram> UserPrograms { get; }

        bool HealthAssessmentCompleted { get; }

        /// <summary>
        /// A date for the UserPrograms list, kept apart from RefreshDate.
        /// </summary>
        DateTime UserProgramsModifiedDate { get; }
    }
}
