/*
 * Read-only record of one tracking entry: the goal id, the date and a completed flag.
 */
using System;

namespace CYRINO.Health.Core.Modules.Goals.Models
{
    public interface IUserGoalTrackingModel
    {
        bool Completed { get; }
        DateTimeOffset TrackingDate { get; }
        Guid UserGoalId { get; }
    }
}
