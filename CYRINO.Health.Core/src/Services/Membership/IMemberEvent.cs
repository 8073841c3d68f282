/*
 * A named, dated event for a party, with its content stored as a serialized string.
 */
using System;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface IMemberEvent
    {
        DateTime Date { get; }

        string Name { get; }

        int PartyId { get; }

        string SerializedContent { get; }
    }
}
