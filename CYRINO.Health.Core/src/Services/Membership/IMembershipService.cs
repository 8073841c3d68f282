/*
 * Member access: the current member, refreshing and authorizing, plus per-party reads and saves of
 * local state. Async calls return ResponseWrapper or AuthorizationResult inside a Task. Most saves
 * return bool, except SaveMemberEvent, which returns nothing. Every per-party method takes partyId
 * explicitly rather than using CurrentMember.
 */
using System;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Login.Models;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface IMembershipService
    {
        IMember CurrentMember { get; }  

        Task<ResponseWrapper<IMember>> RefreshCurrentMemberAsync(); 
        IMember GetUser(int partyId);
        Task<AuthorizationResult> AuthorizeAsync(int partyId);
        IMemberLocalState GetMemberState (int partyId);
        bool SaveMemberActivityState(MemberActivityState memberActivityState, int partyId);
        bool SaveAppAwayLastShown(DateTime dateTime, int partyId);
        Task<ResponseWrapper<ICoachingStatus>> UpdateCurrentMemberCoachingInformationAsync();
        bool RemoveMemberActivityStateFlag(MemberActivityState memberActivityStateToRemove, int partyId);
        /// <summary>
        /// dateTime and content both default to null.
        /// </summary>
        void SaveMemberEvent(string eventName, int partyId, DateTime? dateTime = null, string content = null);
        bool SaveProfilePhotoName(string profilePhotoName, int partyId);
    }
}
