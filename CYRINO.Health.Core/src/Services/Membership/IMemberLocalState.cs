/*
 * Per-party state: logout and session data, club choice, activity state, when a dialog was last
 * shown, events and the profile photo name. Only UserName is settable.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface IMemberLocalState
    {
        int PartyId { get; }
        bool IsLoggedOut { get; }
        string SsoId { get; }
        DateTime SessionStartDate { get; }
        /// <summary>
        /// Nullable, unlike IMember.FavoriteClubId, so the case of no choice can be told apart from
        /// a club id.
        /// </summary>
        int? FavoriteClubId { get; }
        bool ChangedClubFromDefault { get; }
        MemberActivityState ActivityStates { get; }
        string UserName { get; set; }
        DateTime AppGoingAwayDialogLastShown { get; }
        List<IMemberEvent> Events { get; }
        string ProfilePhotoName { get; }
    }
}
