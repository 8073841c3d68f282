/*
 * Read-only view of a user goal: identity, text and category, its date span, tracking counters,
 * the full tracking history and today's entry. Every member is get-only, so consumers cannot
 * change a goal through this interface.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Goals.Models
{
    public interface IUserGoalModel
    {
        Guid Id { get; }
        string Text { get; }
        string Category { get; }
        DateTimeOffset StartDate { get; }
        /// <summary>
        /// Nullable, so a goal may have no end date; IsEnded is a separate flag.
        /// </summary>
        DateTimeOffset? EndDate { get; }
        bool IsEnded { get; }
        int NegativeTracksCount { get; }
        int PositiveTracksCount { get; }
        int UntrackedDaysCount { get; }
        List<IUserGoalTrackingModel> UserGoalTrackingHistory { get; }
        bool IsTodayTracked { get; }
        IUserGoalTrackingModel TodayTrackHistory { get; }
        Guid? ParentGoalId { get; }
        DateTimeOffset LastDate { get; }
        bool IsTodaysTrackDismissed { get; }
    }
}
