/*
 * Coaching snapshot for one party: whether coaching is enabled, session counts, contact details
 * and a status message. Only UpdatedDate is settable.
 */
using System;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface ICoachingStatus
    {
        int PartyId { get; }

        bool CoachingEnabled { get; }

        int SessionsPurchased { get; }

        int SessionsAvailable { get; }

        string Phone { get; }

        string Email { get; }

        string StatusMessage { get; }

        DateTime UpdatedDate { get; set; }
    }
}
